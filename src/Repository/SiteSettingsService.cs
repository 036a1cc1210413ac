/*
 * Reads and writes a maintenance-mode switch that is kept as a text row in SiteSettings under the
 * key "MaintenanceMode". Unlike the repositories, it saves its own change at once.
 */
using System;
using LorviNor.DataAccess.Repository.IRepository;
using LorviNor.Models;
using Microsoft.EntityFrameworkCore;

namespace LorviNor.DataAccess.Repository
{
    public class SiteSettingsService : ISiteSettingsService
    {
        private readonly ApplicationDbContext _db;

        public SiteSettingsService(ApplicationDbContext db)
        {
            _db = db;
        }

        public async Task<bool> IsMaintenanceModeAsync()
        {
            var setting = await _db.SiteSettings
                .FirstOrDefaultAsync(s => s.KeyName == "MaintenanceMode");

            // A missing row gives null, and any text other than exactly "True" counts as off. The
            // site is therefore out of maintenance until the flag is set.
            return setting?.Value == "True";
        }

        public async Task SetMaintenanceModeAsync(bool enabled)
        {
            var setting = await _db.SiteSettings
                .FirstOrDefaultAsync(s => s.KeyName == "MaintenanceMode");

            // The first call adds the row, and later calls change the Value of the row they find.
            if (setting == null)
            {
                setting = new SiteSettings { KeyName = "MaintenanceMode", Value = enabled ? "True" : "False" };
                await _db.SiteSettings.AddAsync(setting);
            }
            else
            {
                setting.Value = enabled ? "True" : "False";
            }

            // Saving here also commits any other changes staged on the same context.
            await _db.SaveChangesAsync();
        }
    }
}
