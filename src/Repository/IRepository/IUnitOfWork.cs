/*
 * Groups the six entity repositories behind one object, with plot-category totals and a single
 * Save for the whole group.
 */
namespace LorviNor.DataAccess.Repository.IRepository
{
    public interface IUnitOfWork
    {
        ICompanyRepository Company { get; }

 IPlotInfoRepository PlotInfo { get; }
        IPlotInfoSubRepository PlotInfoSub { get; }
        IApplicationUserRepository ApplicationUser { get; }
        ITransferRepository Transfer { get; }
        ITransferSubRepository TransferSub { get; }
       

        /// <summary>
        /// These totals are returned as object, so callers must cast them to use them as numbers.
        /// </summary>
        object GetTotalFemalePlots();
        object GetTotalMalePlots();
        object GetTotalJoinOwner();
        object GetTotalOrganization();
        object GetTotalLease();
        void Save();
    }
}
