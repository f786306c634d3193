/*
 * Describes the database schema that Entity Framework Core migrations compare against the current
 * AppDataContext model. BuildModel declares three tables: AdLatests, Banks and CreditCards. Each
 * is keyed by a single column: a timestamp, a name or a card PAN. Column types are limited to TEXT
 * and INTEGER.
 */
using System;
using CreditCardManager.DataAccess;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace CreditCardManager.Migrations
{
    [DbContext(typeof(AppDataContext))]
    partial class AppDataContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// Entities are named by string rather than by CLR type, so this schema description stays
        /// fixed even if the model classes later change.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "3.0.0");

            modelBuilder.Entity("CreditCardManager.Models.AdLatest", b =>
                {
                    // The DateTime key is stored as TEXT, so each AdLatests row is distinct only
                    // by its exact timestamp.
                    b.Property<DateTime>("Date")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.HasKey("Date");

                    b.ToTable("AdLatests");
                });

            modelBuilder.Entity("CreditCardManager.Models.Bank", b =>
                {
                    b.Property<string>("Name")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.HasKey("Name");

                    b.ToTable("Banks");
                });

            modelBuilder.Entity("CreditCardManager.Models.CreditCard", b =>
                {
                    // PAN is a string primary key, so at most one row exists per card number.
                    b.Property<string>("PAN")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // These int properties are nullable, so a card may leave any of them unset; no
                    // range is enforced here.
                    b.Property<int?>("BillingDueDay")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("BillingEndDay")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("BillingStartDay")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Nickname")
                        .HasColumnType("TEXT");

                    b.Property<int?>("OverdraftInterestStartDay")
                        .HasColumnType("INTEGER");

                    // Decimal values are mapped to TEXT columns rather than a numeric type.
                    b.Property<decimal?>("OverdraftInterestRate")
                        .HasColumnType("TEXT");

                    b.Property<int?>("InstalmentDiscountEndDay")
                        .HasColumnType("INTEGER");

                    b.Property<decimal?>("RoundingAdjustment")
                        .HasColumnType("TEXT");

                    // The point calculation mode is persisted as free text, with no constraint on
                    // its values.
                    b.Property<string>("PointCalculationMode")
                        .HasColumnType("TEXT");

                    b.HasKey("PAN");

                    b.ToTable("CreditCards");
                });
#pragma warning restore 612, 618
        }
    }
}
