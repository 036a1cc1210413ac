/*
 * Extends the generic repository for ApplicationUser with an update, a total count and a
 * filterable IQueryable that callers can compose further.
 */
using LorviNor.Models;
using System.Linq.Expressions;

namespace LorviNor.DataAccess.Repository.IRepository
{
    public interface IApplicationUserRepository : IRepository<ApplicationUser>
    {
        void Update(ApplicationUser obj);
        int Count();
        IQueryable<ApplicationUser> GetQuery(Expression<Func<ApplicationUser, bool>>? filter = null);
    }
}
