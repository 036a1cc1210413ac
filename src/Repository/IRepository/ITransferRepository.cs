/*
 * Extends the generic repository for Transfer with the same members as IPlotInfoRepository: an
 * update, a total count, male, female, joint-owner, organization and lease totals, and a
 * filterable query with optional includes.
 */
using LorviNor.Models;
using System.Linq.Expressions;

namespace LorviNor.DataAccess.Repository.IRepository
{
    public interface ITransferRepository : IRepository<Transfer>
    {
        void Update(Transfer obj);
        int Count();
        int GetTotalMalePlots();
        int GetTotalFemalePlots();
        int GetTotalJoinOwner();
        int GetTotalOrganization();
        int GetTotalLease();
        IQueryable<Transfer> GetQuery(Expression<Func<Transfer, bool>>? filter = null, string? includeProperties = null);
    }
}
