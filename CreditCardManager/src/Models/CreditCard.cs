/*
 * Holds one card: a PAN marked as key, a nickname, a bank and billing and interest settings whose
 * nullable types let each stay unset, plus plain public fields for a camera scan result.
 */
using System.ComponentModel.DataAnnotations;

namespace CreditCardManager.Models
{
    public class CreditCard
    {
        /// <summary>
        /// With [Key], the PAN string is what tells two card records apart.
        /// </summary>
        [Key]
        public string PAN { get; set; }

        public string Nickname { get; set; }

        public string Bank { get; set; }

        public int? BillingDueDay { get; set; }

        public int? BillingStartDay { get; set; }

        public int? BillingEndDay { get; set; }

        public int? OverdraftInterestStartDay { get; set; }

        public decimal? OverdraftInterestRate { get; set; }

        public int? InstalmentDiscountEndDay { get; set; }

        public decimal? RoundingAdjustment { get; set; }

        public string PointCalculationMode { get; set; }

        // The camera scan result, as MainActivity fills it in.
        public string cardNumber;
        public string ccv;
        public string expr;
        public string redactedCardNumber;
        public string cardholderName;
    }
}
