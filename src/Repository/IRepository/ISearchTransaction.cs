/*
 * Extends the generic repository for SearchTransaction with an update and a filterable query that
 * can name related properties; it declares no count.
 */
using LorviNor.Models;
using System.Linq.Expressions;

namespace LorviNor.DataAccess.Repository.IRepository
{
    public interface ISearchTransaction : IRepository<SearchTransaction>
    {
        void Update(SearchTransaction obj);
        IQueryable<SearchTransaction> GetQuery(Expression<Func<SearchTransaction, bool>>? filter = null, string? includeProperties = null);
    }
}
