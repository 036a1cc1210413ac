/*
 * Extends the generic repository for PlotInfoSub with the same members as IPlotInfoRepository: an
 * update, a total count, male, female, joint-owner, organization and lease totals, and a
 * filterable query with optional includes.
 */
using LorviNor.Models;
using System.Linq.Expressions;

namespace LorviNor.DataAccess.Repository.IRepository
{
    public interface IPlotInfoSubRepository : IRepository<PlotInfoSub>
    {
        void Update(PlotInfoSub obj);
        int Count();
        int GetTotalMalePlots();
        int GetTotalFemalePlots();
        int GetTotalJoinOwner();
        int GetTotalOrganization();
        int GetTotalLease();
        IQueryable<PlotInfoSub> GetQuery(Expression<Func<PlotInfoSub, bool>>? filter = null, string? includeProperties = null);
    }
}
