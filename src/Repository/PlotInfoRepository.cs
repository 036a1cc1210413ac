/*
 * Serves PlotInfo rows. It builds filtered queries that can load related data, counts plots by
 * their Gender or Lease text, and updates a stored plot by copying fields from a detached copy.
 * The counts and queries read the PlotInfor set directly. Update changes the tracked row, so the
 * copied values are written on the caller's next SaveChanges without any extra Update call.
 */
using System.Linq.Expressions;
using LorviNor.DataAccess.Repository.IRepository;
using LorviNor.Models;
using Microsoft.EntityFrameworkCore;

namespace LorviNor.DataAccess.Repository
{
    public class PlotInfoRepository : Repository<PlotInfo>, IPlotInfoRepository
    {
        private ApplicationDbContext _db;

        public PlotInfoRepository(ApplicationDbContext db) : base(db)
        {
            _db = db;
        }


        public int Count()
        {
            return _db.PlotInfor.Count();
        }

        /// <summary>
        /// includeProperties is a comma-separated list of navigation names. Blank entries are
        /// dropped and each name is trimmed, so "A, B" becomes Include("A") and then Include("B").
        /// Nothing runs until the caller enumerates the result.
        /// </summary>
        public IQueryable<PlotInfo> GetQuery(Expression<Func<PlotInfo, bool>>? filter = null, string includeProperties = "")
        {
            IQueryable<PlotInfo> query = _db.PlotInfor;

            if (filter != null)
            {
                query = query.Where(filter);
            }
            if (!string.IsNullOrWhiteSpace(includeProperties))
            {
                foreach (var includeProp in includeProperties.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                {
                    query = query.Include(includeProp);
                }
            }

            return query;
        }

        /// <summary>
        /// This overload takes a filter only and loads no related data. The query is still returned
        /// unexecuted.
        /// </summary>
        public IQueryable<PlotInfo> GetQuery(Expression<Func<PlotInfo, bool>>? filter = null)
        {
            IQueryable<PlotInfo> query = _db.PlotInfor;
            if (filter != null)
                query = query.Where(filter);

            return query;
        }


        /// <summary>
        /// Each total runs one COUNT query that compares Gender with the literal given. Rows
        /// holding any other text fall into none of the gender totals.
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

        public void Update(PlotInfo obj)
        {
            // Loads the row by Id so that it is tracked. If no row has that Id, the call does
            // nothing and reports nothing.
            var objFromDb = _db.PlotInfor.FirstOrDefault(u => u.Id == obj.Id);
            if (objFromDb != null)
            {

                // Id and CompanyId are not among the copied fields, so the plot keeps its key and
                // its company whatever obj holds.
                objFromDb.Town = obj.Town;
                objFromDb.Schame = obj.Schame;
                objFromDb.FullName = obj.FullName;
                objFromDb.Gender = obj.Gender;
                objFromDb.Address = obj.Address;
                objFromDb.MobileNo = obj.MobileNo;
                objFromDb.PhoneNumber = obj.PhoneNumber;
                objFromDb.Created = obj.Created;
                objFromDb.DateConfirm = obj.DateConfirm;
                objFromDb.Witnessed = obj.Witnessed;
                objFromDb.Secretary = obj.Secretary;
                objFromDb.DigitalAddress = obj.DigitalAddress;
                objFromDb.Lease = obj.Lease;
                objFromDb.LeaseDate = obj.LeaseDate;
                objFromDb.Remark = obj.Remark;
                objFromDb.Uploadpdf = obj.Uploadpdf;
                objFromDb.Latitude = obj.Latitude;
                objFromDb.Longitude = obj.Longitude;


                // A null ImageUrl keeps the stored image, so an edit that brings no new picture
                // does not clear the old one.
                if (obj.ImageUrl != null)
                {
                    objFromDb.ImageUrl = obj.ImageUrl;
                }
            }
        }

    }
}
