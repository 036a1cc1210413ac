/*
 * Declares async reading and setting of a site-wide maintenance-mode flag, kept apart from the
 * entity repositories.
 */
using LorviNor.Models;
using System.Linq.Expressions;

namespace LorviNor.DataAccess.Repository.IRepository
{
    public interface ISiteSettingsService
    {
     Task<bool> IsMaintenanceModeAsync();
     Task SetMaintenanceModeAsync(bool enabled);
    }
}
