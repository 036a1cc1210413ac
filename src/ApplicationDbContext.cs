/*
 * Builds the Entity Framework Core context that carries the ASP.NET Identity tables and exposes
 * one DbSet per entity that the repositories query. It also configures two foreign keys to
 * Company. The repositories take this context in their constructors, and their staged changes are
 * written when SaveChanges is called on it.
 */
using LorviNor.Models;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

namespace LorviNor.DataAccess;

public class ApplicationDbContext : IdentityDbContext
{

    public ApplicationDbContext(DbContextOptions<ApplicationDbContext>
        options) : base(options)
    {

    }



    public DbSet<Company> Companys { get; set; }

    public DbSet<Employee> Employees { get; set; }


    public DbSet<PlotInfo> PlotInfor { get; set; }

    public DbSet<PlotInfoSub> PlotInfoSubs { get; set; }

    public DbSet<Transfer> Transfers { get; set; }

    public DbSet<TransferSub> TransferSub { get; set; }

    public DbSet<Payment> Payments { get; set; }

    public DbSet<ApplicationUser> ApplicationUsers { get; set; }
    public DbSet<SiteSettings> SiteSettings { get; set; }
    public DbSet<SearchTransaction> SearchTransactions { get; set; }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // The base call sets up Identity's own table and key mapping, and it comes first so the
        // relationship rules below are added after that mapping.
        base.OnModelCreating(modelBuilder);

        // "DeleteBehavior.Restrict" is the safest setting.
        modelBuilder.Entity<ApplicationUser>()
            .HasOne(u => u.Company)
            .WithMany()
            .HasForeignKey(u => u.CompanyId)
            .OnDelete(DeleteBehavior.Restrict);

        // Enforce the same restriction between PlotInfo and Company:
        modelBuilder.Entity<PlotInfo>()
            .HasOne(p => p.Company)
            .WithMany()
            .HasForeignKey(p => p.CompanyId)
            .OnDelete(DeleteBehavior.Restrict);


    }
}
