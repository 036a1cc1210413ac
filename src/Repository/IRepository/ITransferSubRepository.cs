/*
 * Extends the generic repository for TransferSub with an update, a total count, only the
 * joint-owner and organization totals, and a filterable query that can name related properties.
 */
using LorviNor.Models;
using System.Linq.Expressions;

namespace LorviNor.DataAccess.Repository.IRepository
{
    public interface ITransferSubRepository : IRepository<TransferSub>
    {
        void Update(TransferSub obj);
        int Count();
        int GetTotalJoinOwner();
        int GetTotalOrganization();
        IQueryable<TransferSub> GetQuery(Expression<Func<TransferSub, bool>>? filter = null, string? includeProperties = null);
    }
}
