/*
 * Passes one ApplicationDbContext into every repository it builds, so the single SaveChanges call
 * in Save covers whatever any of them tracks on that context. The plot-category totals skip the
 * repositories and count the context's PlotInfor set directly by matching exact strings, and each
 * int result is boxed into object to fit the interface.
 */
using LorviNor.DataAccess.Repository.IRepository;
using LorviNor.Models;
using System.Linq;
using System;

namespace LorviNor.DataAccess.Repository
{
    public class UnitOfWork : IUnitOfWork
    {
        /// <summary>
        /// Shared by all six repositories and the count methods; UnitOfWork never disposes it, so
        /// its lifetime is up to whoever supplied it.
        /// </summary>
        private ApplicationDbContext _db;
        public UnitOfWork(ApplicationDbContext db)
        {
            _db = db;
            Company = new CompanyRepository(_db);
            PlotInfo = new PlotInfoRepository(_db);
            PlotInfoSub = new PlotInfoSubRepository(_db);
            ApplicationUser = new ApplicationRepository(_db);
            Transfer = new TransferRepository(_db);
            TransferSub = new TransferSubRepository(_db);
        }
        public ICompanyRepository Company { get; private set; }
        public IPlotInfoRepository PlotInfo { get; private set; }
        public IPlotInfoSubRepository PlotInfoSub { get; private set; }
        public IApplicationUserRepository ApplicationUser { get; private set; }
        public ITransferRepository Transfer { get; private set; }
        public ITransferSubRepository TransferSub { get; private set; }
        public object GetTotalFemalePlots()
        {
            return _db.PlotInfor.Count(c => c.Gender == "FEMALE");
        }

        public object GetTotalJoinOwner()
        {
            // Joint ownership is stored in the same Gender column, so the male, female, joint and
            // organization totals are mutually exclusive values of one field.
            return _db.PlotInfor.Count(c => c.Gender == "JOINT OWNERSHIP");
        }

        public object GetTotalLease()
        {
            // Lease status is a separate column, so a leased plot may also appear in one of the
            // Gender totals.
            return _db.PlotInfor.Count(c => c.Lease == "LEASED");
        }

        public object GetTotalMalePlots()
        {
            return _db.PlotInfor.Count(c => c.Gender == "MALE");
        }

        public object GetTotalOrganization()
        {
            return _db.PlotInfor.Count(c => c.Gender == "ORGANIZATION");
        }

        /// <summary>
        /// Commits every pending change on the shared context at once, including changes staged
        /// through any of the repositories.
        /// </summary>
        public void Save()
        {
            _db.SaveChanges();
        }
    }
}
