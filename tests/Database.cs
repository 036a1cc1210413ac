using LorviNor.DataAccess;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

namespace Tests
{
    /// <summary>
    /// One in-memory SQLite database made by EnsureCreated; each NewContext is a fresh context on it,
    /// as a new request would get.
    /// </summary>
    public sealed class Database : IDisposable
    {
        private readonly SqliteConnection _connection = new("Data Source=:memory:");

        public Database()
        {
            _connection.Open();
            using var db = NewContext();
            db.Database.EnsureCreated();
        }

        public ApplicationDbContext NewContext() =>
            new(new DbContextOptionsBuilder<ApplicationDbContext>().UseSqlite(_connection).Options);

        public void Dispose() => _connection.Dispose();
    }
}
