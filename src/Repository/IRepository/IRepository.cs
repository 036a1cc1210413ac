/*
 * Generic contract for any reference-type entity: fetch the first match of a predicate or fetch
 * all, both with optional related properties, and add or remove one or many.
 */
using LorviNor.Models;
using System.Linq.Expressions;

namespace LorviNor.DataAccess.Repository.IRepository
{
    public interface IRepository<T> where T : class
    {

        T GetFirstOrDefault(Expression<Func<T, bool>> filter, string? includeProperties = null);
        IEnumerable<T> GetAll(string? includeProperties = null);
        void Add(T entity);
        void Remove(T entity);
        void RemoveRange(IEnumerable<T> entities);
    }
}
