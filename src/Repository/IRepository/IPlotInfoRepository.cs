/*
 * Extends the generic repository for PlotInfo with an update, a total count, separate totals for
 * male, female, joint-owner, organization and leased plots, and a filterable query that can name
 * related properties to include.
 */
using LorviNor.Models;
using System.Linq.Expressions;

namespace LorviNor.DataAccess.Repository.IRepository
{
    public interface IPlotInfoRepository : IRepository<PlotInfo>
    {
        void Update(PlotInfo obj);
        int Count();
        int GetTotalMalePlots();
        int GetTotalFemalePlots();
        int GetTotalJoinOwner();
        int GetTotalOrganization();
        int GetTotalLease();
        IQueryable<PlotInfo> GetQuery(Expression<Func<PlotInfo, bool>>? filter = null, string? includeProperties = null);
    }
}
