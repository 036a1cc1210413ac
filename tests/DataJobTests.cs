/*
 * Exercises the unit of work and the search repository against a test database, covering
 * companies, users, plots, owner totals, transfers, the maintenance setting and search rows. Each
 * test writes through _unitOfWork or _db and then reads through a new context, so each result
 * comes from the database and not from entities the first context already tracks.
 */
using LorviNor.DataAccess;
using LorviNor.DataAccess.Repository;
using LorviNor.Models;
using Microsoft.EntityFrameworkCore;

namespace Tests
{
    public class DataJobTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own Database and
        /// starts with no rows.
        /// </summary>
        private readonly Database _database = new();
        private readonly ApplicationDbContext _db;
        private readonly UnitOfWork _unitOfWork;

        public DataJobTests()
        {
            _db = _database.NewContext();
            _unitOfWork = new UnitOfWork(_db);
        }

        public void Dispose()
        {
            _db.Dispose();
            _database.Dispose();
        }

        /// <summary>
        /// Creates a new unit of work on its own context with nothing tracked, so its reads show
        /// only what has been saved.
        /// </summary>
        private UnitOfWork Fresh() => new(_database.NewContext());

        [Fact]
        public void Companies_are_added_filtered_counted_updated_and_removed()
        {
            var kept = new Company();
            var dropped = new Company();
            _unitOfWork.Company.Add(kept);
            _unitOfWork.Company.Add(dropped);
            _unitOfWork.Save();

            Assert.Equal(kept.Id, Assert.Single(_unitOfWork.Company.GetAll(c => c.Id == kept.Id)).Id);
            Assert.Equal(2, Fresh().Company.Count());

            // Update and Remove are queued together and written by the one Save that follows.
            _unitOfWork.Company.Update(kept);
            _unitOfWork.Company.Remove(dropped);
            _unitOfWork.Save();
            Assert.Equal(kept.Id, Assert.Single(Fresh().Company.GetAll(c => true)).Id);
        }

        [Fact]
        public void A_company_that_a_saved_plot_or_user_points_at_is_not_deleted()
        {
            var plotCompany = new Company();
            var userCompany = new Company();
            _unitOfWork.PlotInfo.Add(new PlotInfo { Schame = "A1", Company = plotCompany });
            _unitOfWork.ApplicationUser.Add(new ApplicationUser { UserName = "clerk", Company = userCompany });
            _unitOfWork.Save();

            // Each id gets its own fresh unit of work, so the first failed Save leaves no pending
            // delete behind for the second.
            foreach (var id in new[] { plotCompany.Id, userCompany.Id })
            {
                var unitOfWork = Fresh();
                unitOfWork.Company.Remove(unitOfWork.Company.GetFirstOrDefault(c => c.Id == id));
                // The delete is refused while the plot or user still points at the company, and
                // Save reports it as DbUpdateException.
                Assert.Throws<DbUpdateException>(unitOfWork.Save);
            }
        }

        [Fact]
        public void User_accounts_are_added_with_a_company_queried_counted_and_updated()
        {
            var company = new Company();
            _unitOfWork.ApplicationUser.Add(new ApplicationUser { UserName = "ama", Company = company });
            _unitOfWork.ApplicationUser.Add(new ApplicationUser { UserName = "kofi" });
            _unitOfWork.Save();

            var user = _unitOfWork.ApplicationUser.GetQuery(u => u.UserName == "ama").Single();
            Assert.Equal(company.Id, user.CompanyId);
            Assert.Equal(2, _unitOfWork.ApplicationUser.Count());

            // user is tracked by _unitOfWork's context, so the change, Update and Save together
            // reach the database that Fresh reads.
            user.PhoneNumber = "0244000000";
            _unitOfWork.ApplicationUser.Update(user);
            _unitOfWork.Save();
            Assert.Equal("0244000000", Fresh().ApplicationUser.GetQuery(u => u.UserName == "ama").Single().PhoneNumber);
        }

        [Fact]
        public void Plots_are_added_and_queried_with_their_company()
        {
            var company = new Company();
            _unitOfWork.PlotInfo.Add(new PlotInfo { Schame = "A1", FullName = "Ama", Company = company });
            _unitOfWork.Save();

            var unitOfWork = Fresh();
            // The fresh context tracks no company, so plot.Company is set only by the include. The
            // trailing comma and space must not add an empty include name.
            var plot = unitOfWork.PlotInfo.GetQuery(p => p.Schame == "A1", "Company, ").Single();
            Assert.Equal(company.Id, plot.Company!.Id);
            Assert.Equal(1, unitOfWork.PlotInfo.Count());
            Assert.Null(unitOfWork.PlotInfo.GetFirstOrDefault(p => p.Schame == "B2"));
        }

        [Fact]
        public void Plot_update_copies_the_fields_keeps_a_stored_image_and_ignores_an_unknown_id()
        {
            var plot = new PlotInfo { Schame = "A1", FullName = "Ama", ImageUrl = "a1.png" };
            _unitOfWork.PlotInfo.Add(plot);
            _unitOfWork.Save();

            // A detached plot with the stored Id copies its fields onto the row, but its null
            // ImageUrl leaves a1.png in place.
            _unitOfWork.PlotInfo.Update(new PlotInfo { Id = plot.Id, Schame = "A1", FullName = "Kofi", Lease = "LEASED" });
            // No row has this Id, so this update is dropped and no second plot is added, as
            // Assert.Single shows.
            _unitOfWork.PlotInfo.Update(new PlotInfo { Id = plot.Id + 1, Schame = "A1", FullName = "Esi" });
            _unitOfWork.Save();

            var stored = Assert.Single(Fresh().PlotInfo.GetAll());
            Assert.Equal(("Kofi", "LEASED", "a1.png"), (stored.FullName, stored.Lease, stored.ImageUrl));
        }

        [Fact]
        public void Totals_count_only_exact_owner_types_and_leases()
        {
            // Value i gets i + 1 rows in each table: 1 FEMALE, 2 Female, 3 MALE, 4 JOINT OWNERSHIP
            // and 5 ORGANIZATION.
            string[] genders = { "FEMALE", "Female", "MALE", "JOINT OWNERSHIP", "ORGANIZATION" };
            for (var i = 0; i < genders.Length; i++)
            {
                for (var n = 0; n <= i; n++)
                {
                    // Leases alternate starting with LEASED, giving 1, 1, 2, 2 and 3 upper-case
                    // LEASED rows per value, 9 in all.
                    var lease = n % 2 == 0 ? "LEASED" : "Leased";
                    _unitOfWork.PlotInfo.Add(new PlotInfo { Gender = genders[i], Lease = lease });
                    _unitOfWork.PlotInfoSub.Add(new PlotInfoSub { Gender = genders[i], Lease = lease });
                }
            }
            _unitOfWork.Save();

            // Female rows are left out of the female total and Leased rows out of the lease total,
            // hence 1 and 9.
            int[] expected = { 1, 3, 4, 5, 9 };
            var plots = _unitOfWork.PlotInfo;
            var subPlots = _unitOfWork.PlotInfoSub;
            Assert.Equal(expected, new[] { plots.GetTotalFemalePlots(), plots.GetTotalMalePlots(), plots.GetTotalJoinOwner(), plots.GetTotalOrganization(), plots.GetTotalLease() });
            // Both tables hold the same rows, so the unit of work totals equal one table's counts
            // rather than their sum.
            Assert.Equal(expected, new[] { _unitOfWork.GetTotalFemalePlots(), _unitOfWork.GetTotalMalePlots(), _unitOfWork.GetTotalJoinOwner(), _unitOfWork.GetTotalOrganization(), _unitOfWork.GetTotalLease() }.Cast<int>());
            Assert.Equal(expected, new[] { subPlots.GetTotalFemalePlots(), subPlots.GetTotalMalePlots(), subPlots.GetTotalJoinOwner(), subPlots.GetTotalOrganization(), subPlots.GetTotalLease() });
        }

        [Fact]
        public void A_transfer_rewrites_the_owner_with_the_same_Schame_in_one_save()
        {
            _unitOfWork.PlotInfo.Add(new PlotInfo { Schame = "A1", FullName = "Ama", Gender = "FEMALE" });
            _unitOfWork.PlotInfo.Add(new PlotInfo { Schame = "B2", FullName = "Esi", Gender = "FEMALE" });
            _unitOfWork.PlotInfoSub.Add(new PlotInfoSub { Schame = "A1/1", FullName = "Ama", Gender = "FEMALE" });
            _unitOfWork.PlotInfoSub.Add(new PlotInfoSub { Schame = "B2/1", FullName = "Esi", Gender = "FEMALE" });
            _unitOfWork.Save();

            // Matches plot A1 by Schame and rewrites its owner and gender, while B2 stays as it
            // was.
            _unitOfWork.Transfer.Update(new Transfer { Schame = "A1", NewOwner = "Kofi", Gender = "MALE" });
            // No plot has Schame Z9, yet this transfer row is still stored, which makes the
            // transfer count 2.
            _unitOfWork.Transfer.Update(new Transfer { Schame = "Z9", NewOwner = "Yaw", Gender = "MALE" });
            _unitOfWork.TransferSub.Update(new TransferSub { Schame = "A1/1", NewOwner = "Kofi", Gender = "MALE" });
            _unitOfWork.TransferSub.Update(new TransferSub { Schame = "Z9/1", NewOwner = "Yaw", Gender = "MALE" });
            _unitOfWork.Save();

            var unitOfWork = Fresh();
            Assert.Equal((2, 2), (unitOfWork.Transfer.Count(), unitOfWork.TransferSub.Count()));
            Assert.Equal(new (string?, string?)[] { ("Kofi", "MALE"), ("Esi", "FEMALE") }, unitOfWork.PlotInfo.GetAll().OrderBy(p => p.Schame).Select(p => (p.FullName, p.Gender)));
            Assert.Equal(new (string?, string?)[] { ("Kofi", "MALE"), ("Esi", "FEMALE") }, unitOfWork.PlotInfoSub.GetAll().OrderBy(p => p.Schame).Select(p => (p.FullName, p.Gender)));
        }

        [Fact]
        public async Task Maintenance_mode_is_off_until_set_and_follows_the_last_setting()
        {
            var settings = new SiteSettingsService(_db);
            // With no setting saved yet, maintenance mode reads as off.
            Assert.False(await settings.IsMaintenanceModeAsync());

            await settings.SetMaintenanceModeAsync(true);
            // A separate context sees the change, so SetMaintenanceModeAsync saves by itself.
            Assert.True(await new SiteSettingsService(_database.NewContext()).IsMaintenanceModeAsync());

            // Setting the mode again replaces the earlier value instead of leaving it on.
            await settings.SetMaintenanceModeAsync(false);
            Assert.False(await new SiteSettingsService(_database.NewContext()).IsMaintenanceModeAsync());
        }

        [Fact]
        public void Search_transactions_are_stored_queried_updated_and_removed()
        {
            var searches = new SearchTransactionRepository(_db);
            var first = new SearchTransaction();
            searches.Add(first);
            searches.Add(new SearchTransaction());
            // The changes are saved through the context the repository was built on.
            _db.SaveChanges();

            Assert.Equal(first.Id, new SearchTransactionRepository(_database.NewContext()).GetQuery(s => s.Id == first.Id).Single().Id);

            searches.Update(first);
            // Update and Remove on the same tracked entity leave it deleted after SaveChanges.
            searches.Remove(first);
            _db.SaveChanges();
            // A call with no filter returns every row, and the only row left is the second search.
            Assert.NotEqual(first.Id, Assert.Single(new SearchTransactionRepository(_database.NewContext()).GetQuery()).Id);
        }
    }
}
