/*
 * Extends the generic repository for Company with an update, a total count and a GetAll overload
 * taking an optional predicate.
 */
using LorviNor.Models;
using System.Linq.Expressions;

namespace LorviNor.DataAccess.Repository.IRepository
{
    public interface ICompanyRepository : IRepository<Company>
    {
        void Update(Company obj);
        int Count();
        IEnumerable<Company> GetAll(Expression<Func<Company, bool>>? filter = null);
    }
}
