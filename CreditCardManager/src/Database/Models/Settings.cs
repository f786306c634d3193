/*
 * A card's reminder settings, one row per card linked by CreditCardId, which ToAlert flattens into
 * the Alert form together with the card fields the alerts read.
 */
namespace CreditCardManager.Database.Models
{
    public class Settings
    {
        public int Id { get; set; }

        public bool IsAlertEnabled { get; set; }

        public int AlertDays { get; set; }

        public bool IsSecondAlertEnabled { get; set; }

        public int SecondAlertDays { get; set; }

        public int CreditCardId { get; set; }

        public CreditCard CreditCard { get; set; }

        /// <summary>
        /// CreditCard must be loaded, since Description and PaymentExpiaryDay are read from it; a
        /// null navigation throws NullReferenceException.
        /// </summary>
        public Alert ToAlert()
        {
            return new Alert
            {
                Id = Id,
                IsAlertEnabled = IsAlertEnabled,
                AlertDays = AlertDays,
                IsSecondAlertEnabled = IsSecondAlertEnabled,
                SecondAlertDays = SecondAlertDays,
                Description = CreditCard.Description,
                PaymentExpiaryDay = CreditCard.PaymentExpiaryDay
            };
        }
    }
}
