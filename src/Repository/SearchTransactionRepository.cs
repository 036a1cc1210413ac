/*
 * Repository for search transactions that adds a filterable query with includes, and an update, to
 * the generic repository.
 */
using System.Linq.Expressions;
using LorviNor.DataAccess.Repository.IRepository;
using LorviNor.Models;
using Microsoft.EntityFrameworkCore;

namespace LorviNor.DataAccess.Repository
{
    public class SearchTransactionRepository : Repository<SearchTransaction>, ISearchTransaction
    {
        private ApplicationDbContext _db;

        public SearchTransactionRepository(ApplicationDbContext db) : base(db)
        {
            _db = db;
        }

        /// <summary>
        /// Builds the query but does not run it. A null filter keeps every row. includeProperties
        /// is split on commas, with entries trimmed and blanks dropped, so "Company, " includes
        /// only Company.
        /// </summary>
        public IQueryable<SearchTransaction> GetQuery(Expression<Func<SearchTransaction, bool>>? filter = null, string? includeProperties = null)
        {
            IQueryable<SearchTransaction> query = _db.SearchTransactions;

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

        public void Update(SearchTransaction obj)
        {
            // Marks the whole entity as modified; the change is written by the context's next
            // SaveChanges.
            _db.SearchTransactions.Update(obj);
        }
    }
}
