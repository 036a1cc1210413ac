/*
 * Handles Transfer rows. When a transfer is updated, it also copies the new owner's details onto
 * the PlotInfo row with the same Schame. Changes to both entities are staged together and written
 * on the next save of the shared context. The total methods read plots, not transfers, so they
 * return the same figures as the plot repository.
 */
using System.Linq.Expressions;
using LorviNor.DataAccess.Repository.IRepository;
using LorviNor.Models;
using Microsoft.EntityFrameworkCore;

namespace LorviNor.DataAccess.Repository
{
    public class TransferRepository : Repository<Transfer>, ITransferRepository
    {
        private ApplicationDbContext _db;

        public TransferRepository(ApplicationDbContext db) : base(db)
        {
            _db = db;
        }

        public int Count()
        {
            return _db.Transfers.Count();
        }

        /// <summary>
        /// Returns the transfer query unexecuted. A null filter covers every transfer.
        /// </summary>
        public IQueryable<Transfer> GetQuery(Expression<Func<Transfer, bool>>? filter = null)
        {
            IQueryable<Transfer> query = _db.Transfers;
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
        public IQueryable<Transfer> GetQuery(Expression<Func<Transfer, bool>>? filter = null, string? includeProperties = null)
        {
            IQueryable<Transfer> query = _db.Transfers;

       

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
        /// These totals count PlotInfor rows by Gender or Lease text, not Transfer rows.
        /// </summary>
        public int GetTotalFemalePlots()
        {
            return _db.PlotInfor.Count(c => c.Gender == "FEMALE");
        }

        public int GetTotalJoinOwner()
        {
            return _db.PlotInfor.Count(c => c.Gender == "JOINT OWNERSHIP");
        }

        public int GetTotalLease()
        {
            return _db.PlotInfor.Count(c => c.Lease == "LEASED");
        }

        public int GetTotalMalePlots()
        {
            return _db.PlotInfor.Count(c => c.Gender == "MALE");
        }

        public int GetTotalOrganization()
        {
            return _db.PlotInfor.Count(c => c.Gender == "ORGANIZATION");
        }

        public void Update(Transfer obj)
        {
            // The transfer itself is marked modified in full before its plot is looked up.
            _db.Transfers.Update(obj);

            // The plot is matched by Schame rather than Id. The first row found is changed, and
            // other rows sharing that Schame are left alone. With no match, only the transfer is
            // updated.
            var objFromDb = _db.PlotInfor.FirstOrDefault(u => u.Schame == obj.Schame);
            if (objFromDb != null)
            {

            
                // NewOwner becomes the plot's FullName. Town, Lease, location and image fields are
                // not touched, so the plot keeps them.
                objFromDb.FullName = obj.NewOwner;
                objFromDb.Gender = obj.Gender;
                objFromDb.Address = obj.Address;
                objFromDb.MobileNo = obj.MobileNo;
                objFromDb.PhoneNumber = obj.PhoneNumber;
                objFromDb.Created = obj.Created;
                objFromDb.DateConfirm = obj.DateConfirm;
                objFromDb.Witnessed = obj.Witnessed;
                objFromDb.Secretary = obj.Secretary;
            }


        }

    }
}
