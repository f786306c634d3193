/*
 * Creates the SQLite schema: a CreditCards table and two child tables, Settings and Transactions,
 * that reference it through CreditCardId with cascading deletes. The unique index allows at most
 * one Settings row per card, while a card may have many transactions. Down removes both child
 * tables before CreditCards.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace CreditCardManager.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Decimal and DateTime columns are declared TEXT because SQLite has no native decimal
            // or date type, and the EF Core SQLite provider stores such values as text.
            migrationBuilder.CreateTable(
                name: "CreditCards",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CardAmount = table.Column<decimal>(type: "TEXT", nullable: false),
                    CardDueDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CardHolderName = table.Column<string>(type: "TEXT", nullable: true),
                    CardNumber = table.Column<string>(type: "TEXT", nullable: true),
                    CreditCardType = table.Column<int>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    EmergencyPhoneNumber = table.Column<string>(type: "TEXT", nullable: true),
                    Memo = table.Column<string>(type: "TEXT", nullable: true),
                    PaymentExpiaryDay = table.Column<int>(type: "INTEGER", nullable: false),
                    TransactionsResetDay = table.Column<int>(type: "INTEGER", nullable: false),
                    CardType = table.Column<int>(type: "INTEGER", nullable: false),
                    CardColorType = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Id is an INTEGER primary key with the Sqlite:Autoincrement annotation, so
                    // SQLite assigns it on insert and does not reuse the ids of deleted rows.
                    table.PrimaryKey("PK_CreditCards", x => x.Id);
                });

            // Booleans are stored as INTEGER 0 or 1; each row holds the two alert switches and
            // their day counts for one card.
            migrationBuilder.CreateTable(
                name: "Settings",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    IsAlertEnabled = table.Column<bool>(type: "INTEGER", nullable: false),
                    AlertDays = table.Column<int>(type: "INTEGER", nullable: false),
                    IsSecondAlertEnabled = table.Column<bool>(type: "INTEGER", nullable: false),
                    SecondAlertDays = table.Column<int>(type: "INTEGER", nullable: false),
                    CreditCardId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Settings", x => x.Id);
                    // Cascade means that deleting a card row also deletes its Settings row.
                    table.ForeignKey(
                        name: "FK_Settings_CreditCards_CreditCardId",
                        column: x => x.CreditCardId,
                        principalTable: "CreditCards",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // One row per transaction, with amount, date, description and two integer type codes.
            migrationBuilder.CreateTable(
                name: "Transactions",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Amount = table.Column<decimal>(type: "TEXT", nullable: false),
                    Date = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    TransactionType = table.Column<int>(type: "INTEGER", nullable: false),
                    ExpenseType = table.Column<int>(type: "INTEGER", nullable: false),
                    CreditCardId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Transactions", x => x.Id);
                    // Deleting a card also deletes all of its transactions.
                    table.ForeignKey(
                        name: "FK_Transactions_CreditCards_CreditCardId",
                        column: x => x.CreditCardId,
                        principalTable: "CreditCards",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // With unique set to true, inserting a second Settings row for the same card fails.
            migrationBuilder.CreateIndex(
                name: "IX_Settings_CreditCardId",
                table: "Settings",
                column: "CreditCardId",
                unique: true);

            // Not unique, so a card may have many transactions; the index serves lookups by card.
            migrationBuilder.CreateIndex(
                name: "IX_Transactions_CreditCardId",
                table: "Transactions",
                column: "CreditCardId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Settings and Transactions go first because their foreign keys point to CreditCards.
            migrationBuilder.DropTable(
                name: "Settings");

            migrationBuilder.DropTable(
                name: "Transactions");

            migrationBuilder.DropTable(
                name: "CreditCards");
        }
    }
}
