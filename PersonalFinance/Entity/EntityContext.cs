using Microsoft.EntityFrameworkCore;

namespace PersonalFinance.Entity
{
    /// <summary>
    /// The program's database: the SQLite file PersonalFinance.db in the working folder,
    /// created on first use.
    /// </summary>
    public class EntityContext : DbContext
    {
        public DbSet<Payment> Payments { get; set; }
        public DbSet<ScheduledPayment> ScheduledPayments { get; set; }
        public DbSet<User> Users { get; set; }

        public EntityContext()
        {
            Database.EnsureCreated();
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite("Data Source=PersonalFinance.db");
        }
    }
}
