/*
 * Supplies the shared add, fetch and remove operations that the entity repositories here inherit.
 * The constructor looks up the DbSet for T once from the context. Add, Remove and RemoveRange only
 * stage changes, while GetAll and GetFirstOrDefault run their queries at once.
 */
using System.Linq.Expressions;
using LorviNor.DataAccess.Repository.IRepository;
using Microsoft.EntityFrameworkCore;
namespace LorviNor.DataAccess.Repository
{


    public class Repository<T> : IRepository<T> where T : class
    {
        private readonly ApplicationDbContext _db;
        /// <summary>
        /// Set&lt;T&gt;() gives the table for T, so the methods below work for any entity without
        /// naming a specific DbSet.
        /// </summary>
        internal DbSet<T> Dbset;

        public Repository(ApplicationDbContext db)
        {
            _db = db;
            Dbset = _db.Set<T>();
        }


        public void Add(T entity)
        {

            Dbset.Add(entity);
        }

        /// <summary>
        /// Include names are split on commas and blank entries are dropped, but the names are not
        /// trimmed. "A,B" passes A and B, while "A, B" passes " B" as written. A null list loads no
        /// related data.
        /// </summary>
        public IEnumerable<T> GetAll(string? includeProperties = null)
        {
            IQueryable<T> query = Dbset;
            if (includeProperties != null)
            {
                foreach (var includeProp in includeProperties.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    query = query.Include(includeProp);
                }
            }

            return query.ToList();
        }

        /// <summary>
        /// Filters, adds the includes, then returns the first match, or null when nothing matches.
        /// With no ordering, the database decides which of several matches comes back.
        /// </summary>
        public T GetFirstOrDefault(Expression<Func<T, bool>> filter, string? includeProperties = null)
        {
            IQueryable<T> query = Dbset;

            query = query.Where(filter);
            if (includeProperties != null)
            {
                foreach (var includeProp in includeProperties.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    query = query.Include(includeProp);
                }
            }

            return query.FirstOrDefault();
        }



        /// <summary>
        /// Remove and RemoveRange only mark entities for deletion. The rows go when the context is
        /// saved.
        /// </summary>
        public void Remove(T entity)
        {

            Dbset.Remove(entity);


        }

        public void RemoveRange(IEnumerable<T> entities)
        {
          
            Dbset.RemoveRange(entities);

    
        }



    }
}
