/*
 * Mirrors the plot repository for PlotInfoSub rows. It provides filtered queries with optional
 * includes, totals by Gender and Lease text, and an Update that copies a detached object's fields
 * onto the tracked row. The changes stay staged until the shared context is saved.
 */
using System.Linq.Expressions;
using LorviNor.DataAccess.Repository.IRepository;
using LorviNor.Models;
using Microsoft.EntityFrameworkCore;

namespace LorviNor.DataAccess.Repository
{
    /// <summary>
    /// Same as the plot repository, but for sub-plots.
    /// </summary>
    public class PlotInfoSubRepository : Repository<PlotInfoSub>, IPlotInfoSubRepository
    {
        private ApplicationDbContext _db;

        public PlotInfoSubRepository(ApplicationDbContext db) : base(db)
        {
            _db = db;
        }

        public int Count()
        {
            return _db.PlotInfoSubs.Count();
        }

        /// <summary>
        /// The include list is split on commas, blank entries are dropped, and each name is trimmed
        /// before Include, so "A, B" loads A and B. The query is returned unexecuted.
        /// </summary>
        public IQueryable<PlotInfoSub> GetQuery(Expression<Func<PlotInfoSub, bool>>? filter = null, string includeProperties = "")
        {
            IQueryable<PlotInfoSub> query = _db.PlotInfoSubs;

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
        /// This overload builds the same query without any includes. A null filter covers every
        /// sub-plot.
        /// </summary>
        public IQueryable<PlotInfoSub> GetQuery(Expression<Func<PlotInfoSub, bool>>? filter = null)
        {
            IQueryable<PlotInfoSub> query = _db.PlotInfoSubs;
            if (filter != null)
                query = query.Where(filter);

            return query;
        }


        /// <summary>
        /// These totals query PlotInfoSubs only, so they are kept apart from the main plot totals.
        /// </summary>
        public int GetTotalFemalePlots()
        {
            return _db.PlotInfoSubs.Count(c => c.Gender == "FEMALE");
        }

        public int GetTotalJoinOwner()
        {
            return _db.PlotInfoSubs.Count(c => c.Gender == "JOINT OWNERSHIP");
        }

        public int GetTotalLease()
        {
            return _db.PlotInfoSubs.Count(c => c.Lease == "LEASED");
        }

        public int GetTotalMalePlots()
        {
            return _db.PlotInfoSubs.Count(c => c.Gender == "MALE");
        }

        public int GetTotalOrganization()
        {
            return _db.PlotInfoSubs.Count(c => c.Gender == "ORGANIZATION");
        }

        public void Update(PlotInfoSub obj)
        {
            // Fetches the tracked row by Id. A missing Id makes the call a silent no-op.
            var objFromDb = _db.PlotInfoSubs.FirstOrDefault(u => u.Id == obj.Id);
            if (objFromDb != null)
            {

             
                // Lease is counted above but is not among the copied fields, so an edit leaves a
                // sub-plot's lease value as stored.
                objFromDb.Town = obj.Town;
                objFromDb.Schame = obj.Schame;
                objFromDb.FullName = obj.FullName;
                objFromDb.Gender = obj.Gender;
                objFromDb.Address = obj.Address;
                objFromDb.MobileNo = obj.MobileNo;
                objFromDb.PhoneNumber = obj.PhoneNumber;
                objFromDb.Created = obj.Created;
                objFromDb.Witnessed = obj.Witnessed;

                objFromDb.Remark = obj.Remark;
 
                objFromDb.DigitalAddress = obj.DigitalAddress;
                objFromDb.Latitude = obj.Latitude;
                objFromDb.Longitude = obj.Longitude;

                // Only a non-null ImageUrl replaces the stored one, so an edit with no new image
                // keeps the old image.
                if (obj.ImageUrl != null)
                {
                    objFromDb.ImageUrl = obj.ImageUrl;
                }
            }
        }
    }
}
