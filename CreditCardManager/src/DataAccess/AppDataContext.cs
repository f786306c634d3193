/*
 * An Entity Framework Core context over ad records, banks and credit cards, in which a card's Bank
 * navigation is left out of the model.
 */
using CreditCardManager.Models;
using Microsoft.EntityFrameworkCore;

namespace CreditCardManager.DataAccess
{
    public class AppDataContext : DbContext
    {
        public DbSet<AdLatest> AdLatests { get; set; }

        public DbSet<Bank> Banks { get; set; }

        public DbSet<CreditCard> CreditCards { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<CreditCard>().Ignore(c => c.Bank);
        }
    }
}
