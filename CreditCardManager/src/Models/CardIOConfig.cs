namespace CreditCardManager.Models
{
    /// <summary>
    /// What the card scanner asks for. The card form reads the holder name and the expiry back.
    /// </summary>
    public class CardIOConfig
    {
        public bool RequireExpiry { get; set; } = true;

        public bool RequireCvv { get; set; }

        public bool RequirePostalCode { get; set; }

        public bool HideCardIOLogo { get; set; }

        public bool CollectCardholderName { get; set; } = true;

        public string Localization { get; set; }

        public string ScanInstructions { get; set; }
    }
}
