/*
 * Does for TransferSub rows what the transfer repository does for transfers. Updating a
 * sub-transfer also copies the new owner's details onto the PlotInfoSub row with the same Schame.
 * Its totals count sub-plots, not sub-transfers, and every change waits for the shared context to
 * be saved.
 */
using System;
using System.Linq.Expressions;
using LorviNor.DataAccess.Repository.IRepository;
using LorviNor.Models;
using Microsoft.EntityFrameworkCore;

namespace LorviNor.DataAccess.Repository
{
    public class TransferSubRepository : Repository<TransferSub>, ITransferSubRepository
    {
        private ApplicationDbContext _db;
        public TransferSubRepository(ApplicationDbContext db) : base(db)
        {
            _db = db;
        }

        public int Count()
        {
            return _db.TransferSub.Count();
        }

        /// <summary>
        /// Returns the query unexecuted. A null filter covers every sub-transfer.
        /// </summary>
        public IQueryable<TransferSub> GetQuery(Expression<Func<TransferSub, bool>>? filter = null)
        {
            IQueryable<TransferSub> query = _db.TransferSub;
            if (filter != null)
            {
                query = query.Where(filter);
            }
            return query;
        }

        /// <summary>
        /// Blank include entries are dropped and each name is trimmed before Include, so "A, B"
        /// loads A and B.
        /// </summary>
        public IQueryable<TransferSub> GetQuery(Expression<Func<TransferSub, bool>>? filter = null, string? includeProperties = null)
        {
            IQueryable<TransferSub> query = _db.TransferSub;

            if (filter != null)
            {
                query = query.Where(filter);
            }
            if (!string.IsNullOrWhiteSpace(includeProperties))
            {
                foreach (var includeProp in includeProperties.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    query = query.Include(includeProp.Trim());
                }
            }


            return query;
        }


        /// <summary>
        /// These totals count PlotInfoSubs rows by Gender. Unlike the main transfer repository,
        /// this one offers no lease total.
        /// </summary>
        public int GetTotalFemalePlots()
        {
            return _db.PlotInfoSubs.Count(c => c.Gender == "FEMALE");
        }

        public int GetTotalJoinOwner()
        {
            return _db.PlotInfoSubs.Count(c => c.Gender == "JOINT OWNERSHIP");
        }



        public int GetTotalMalePlots()
        {
            return _db.PlotInfoSubs.Count(c => c.Gender == "MALE");
        }

        public int GetTotalOrganization()
        {
            return _db.PlotInfoSubs.Count(c => c.Gender == "ORGANIZATION");
        }

        public void Update(TransferSub obj)
        {
            // The sub-transfer is marked modified in full before its sub-plot is looked up.
            _db.TransferSub.Update(obj);

            // Matches by Schame, so only the first sub-plot found is changed. When none matches,
            // only the sub-transfer is updated.
            var objFromDb = _db.PlotInfoSubs.FirstOrDefault(u => u.Schame == obj.Schame);
            if (objFromDb != null)
            {


                // NewOwner becomes FullName. Fewer owner fields are copied here than in the main
                // transfer update.
                objFromDb.FullName = obj.NewOwner;
                objFromDb.Gender = obj.Gender;
                objFromDb.Address = obj.Address;
                objFromDb.MobileNo = obj.MobileNo;
                objFromDb.PhoneNumber = obj.PhoneNumber;
                objFromDb.Created = obj.Created;
                objFromDb.Witnessed = obj.Witnessed;
            }


        }
    }
}
