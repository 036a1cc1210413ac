// Runs each job of the registry once over SQLite; payments and SMS go to the stand-ins in stubs/.
using LorviNor.DataAccess;
using LorviNor.DataAccess.Repository;
using LorviNor.Models;
using LorviNor.Services;
using Microsoft.EntityFrameworkCore;
using PelnoDex.Services;
using Stubs;

// Seeds one company with a clerk account, two plots and a sub-plot, saves them and prints the
// counts. It then records a transfer of plot B2 and prints the new owner and the owner-type
// totals. After that it turns maintenance mode on, stores a search transaction, verifies one
// payment and sends an SMS and an OTP. All data work goes through the one context db, so nothing
// reaches the database until Save is called.
var connectionString = args.Length > 0 ? args[0] : "Data Source=registry.db";
using var db = new ApplicationDbContext(new DbContextOptionsBuilder<ApplicationDbContext>().UseSqlite(connectionString).Options);
// EnsureCreated builds the schema from the model only when the database does not exist yet, and it
// applies no migrations.
db.Database.EnsureCreated();
var unitOfWork = new UnitOfWork(db);

var company = new Company();
unitOfWork.Company.Add(company);
unitOfWork.ApplicationUser.Add(new ApplicationUser { UserName = "clerk", Company = company });
unitOfWork.PlotInfo.Add(new PlotInfo { Schame = "A1", FullName = "Ama Mensah", Gender = "FEMALE", Lease = "LEASED", Company = company });
unitOfWork.PlotInfo.Add(new PlotInfo { Schame = "B2", FullName = "Kojo Asante", Gender = "MALE", Company = company });
unitOfWork.PlotInfoSub.Add(new PlotInfoSub { Schame = "A1/1", FullName = "Ama Mensah", Gender = "FEMALE" });
unitOfWork.Save();
// company.Id is read only after Save, because Save fills in the generated key.
Console.WriteLine($"Company {company.Id}: {unitOfWork.ApplicationUser.Count()} user(s), {unitOfWork.PlotInfo.Count()} plot(s), {unitOfWork.PlotInfoSub.Count()} sub-plot(s)");

// The transfer names the plot only by Schame. The Save that follows also rewrites B2's owner,
// which the next line reads back.
unitOfWork.Transfer.Update(new Transfer { Schame = "B2", NewOwner = "Esi Owusu", Gender = "FEMALE", Created = DateTime.Now });
unitOfWork.Save();
Console.WriteLine($"Plot B2 transferred to {unitOfWork.PlotInfo.GetFirstOrDefault(p => p.Schame == "B2").FullName}");
Console.WriteLine($"Totals: female {unitOfWork.GetTotalFemalePlots()}, male {unitOfWork.GetTotalMalePlots()}, joint {unitOfWork.GetTotalJoinOwner()}, organization {unitOfWork.GetTotalOrganization()}, leased {unitOfWork.GetTotalLease()}");

var settings = new SiteSettingsService(db);
await settings.SetMaintenanceModeAsync(true);
Console.WriteLine($"Maintenance mode: {await settings.IsMaintenanceModeAsync()}");

var searches = new SearchTransactionRepository(db);
var search = new SearchTransaction();
searches.Add(search);
// The repository was built on the same db, so the unit of work's Save also stores the added
// search.
unitOfWork.Save();
Console.WriteLine($"Search transaction {searches.GetQuery(s => s.Id == search.Id).Single().Id} stored");

var paystack = new PaystackService(new HttpClient(new PaystackStub()) { BaseAddress = new Uri("http://localhost/") }, "sk_test_example");
Console.WriteLine($"Payment REF-1001 verified: {await paystack.VerifyPayment("REF-1001")}");

// The gateway key matches the service key, and its credit of 10 drops by one for each accepted
// message, so the balance printed is 8.
var sms = new SmsService(new HttpClient(new SmsGatewayStub("example-key", 10)) { BaseAddress = new Uri("http://localhost/") }, "example-key", "REGISTRY");
Console.WriteLine($"SMS sent: {await sms.SendSmsAsync("0244000000", "Plot B2 transferred to Esi Owusu")}");
Console.WriteLine($"OTP sent: {await sms.SendOtpAsync("0244000000", "482913")}");
Console.WriteLine($"SMS balance: {await sms.GetBalanceAsync()}");
