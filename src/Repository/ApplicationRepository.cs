/*
 * Gives data access to ApplicationUser rows on top of the generic repository: a total count, a
 * query left open for the caller, and a whole-entity update. Nothing here saves, so the caller
 * must call SaveChanges on the shared context.
 */
using System.Linq.Expressions;
using LorviNor.DataAccess.Repository.IRepository;
using LorviNor.Models;

namespace LorviNor.DataAccess.Repository
{
    public class ApplicationRepository : Repository<ApplicationUser>, IApplicationUserRepository
    {
        private ApplicationDbContext _db;

        public ApplicationRepository(ApplicationDbContext db) : base(db)
        {
            _db= db;
        }



        public int Count()
        {
            return _db.ApplicationUsers.Count();
        }

        /// <summary>
        /// Returns the query unexecuted, so callers can add sorting, paging or further filters
        /// before it reaches the database. A null filter covers every user.
        /// </summary>
        public IQueryable<ApplicationUser> GetQuery(Expression<Func<ApplicationUser, bool>>? filter = null)
        {
            IQueryable<ApplicationUser> query = _db.ApplicationUsers;
            if (filter != null)
            {
                query = query.Where(filter);
            }
            return query;
        }




        /// <summary>
        /// Update marks every property of obj as modified, so all of its columns are written on the
        /// next save, not only the changed ones.
        /// </summary>
        public void Update(ApplicationUser obj)
        {
            _db.ApplicationUsers.Update(obj);
        }
    }
}
