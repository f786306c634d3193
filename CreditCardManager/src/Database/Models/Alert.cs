/*
 * A card's reminder settings as alarms.json keeps them, so alarms can be scheduled again without
 * the database: the settings' own fields and the card fields that the alert dates and body read.
 */
namespace CreditCardManager.Database.Models
{
    public class Alert
    {
        public int Id { get; set; }

        public bool IsAlertEnabled { get; set; }

        public int AlertDays { get; set; }

        public bool IsSecondAlertEnabled { get; set; }

        public int SecondAlertDays { get; set; }

        public string Description { get; set; }

        public int PaymentExpiaryDay { get; set; }

        public Settings ToSetting()
        {
            return new Settings
            {
                Id = Id,
                IsAlertEnabled = IsAlertEnabled,
                AlertDays = AlertDays,
                IsSecondAlertEnabled = IsSecondAlertEnabled,
                SecondAlertDays = SecondAlertDays,
                CreditCard = new CreditCard
                {
                    Description = Description,
                    PaymentExpiaryDay = PaymentExpiaryDay
                }
            };
        }
    }
}
