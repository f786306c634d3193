/*
 * The app's SQLite database: cards, their transactions and their reminder settings. The file lies
 * in the folder that IHelperService.GetDatabasePath gives: the helper passed in, else the one the
 * container holds.
 */
using System.IO;
using CommonServiceLocator;
using CreditCardManager.Database.Models;
using CreditCardManager.Interfaces;
using Microsoft.EntityFrameworkCore;

namespace CreditCardManager.Database
{
    public class CreditCardsContext : DbContext
    {
        public const string DatabaseName = "CreditCards.db";

        private readonly IHelperService helperService;

        public CreditCardsContext()
        {
        }

        public CreditCardsContext(IHelperService helperService)
        {
            this.helperService = helperService;
        }

        public DbSet<CreditCard> CreditCards { get; set; }

        public DbSet<Transaction> Transactions { get; set; }

        public DbSet<Settings> Settings { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            var helper = helperService ?? ServiceLocator.Current.GetInstance<IHelperService>();
            optionsBuilder.UseSqlite($"Filename={Path.Combine(helper.GetDatabasePath(), DatabaseName)}");
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<CreditCard>()
                .HasOne(c => c.Settings)
                .WithOne(s => s.CreditCard)
                .HasForeignKey<Settings>(s => s.CreditCardId);
        }
    }
}
