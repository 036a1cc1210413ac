/*
 * Adds a company count, a filtered list and a whole-entity update to the generic repository for
 * Company rows. Updates are only staged until the shared context is saved.
 */
using System.Linq.Expressions;
using LorviNor.DataAccess.Repository.IRepository;
using LorviNor.Models;

namespace LorviNor.DataAccess.Repository
{
    public class CompanyRepository : Repository<Company>, ICompanyRepository
    {
        private ApplicationDbContext _db;

        public CompanyRepository(ApplicationDbContext db) : base(db)
        {
            _db = db;
        }


        public int Count()
        {
            return _db.Companys.Count();
        }


        /// <summary>
        /// Unlike the query methods in the other repositories, this one runs at once through ToList
        /// and loads no related entities. A null filter returns all companies.
        /// </summary>
        public IEnumerable<Company> GetAll(Expression<Func<Company, bool>>? filter = null)
        {
            IQueryable<Company> query = _db.Companys;

            if (filter != null)
            {
                query = query.Where(filter);
            }
            return query.ToList();


        }


        public void Update(Company obj)
        {
            _db.Companys.Update(obj);
        }
    }
}
