/*
 * Pairs a card type with its display text and icon file name, for listing card types in a picker.
 */
using CreditCardManager.Infrastructure;

namespace CreditCardManager.ViewModels
{
    public class CardTypeModel
    {
        public CardTypeModel(CardType key, string value)
        {
            Key = key;
            Value = value;
        }

        public CardType Key { get; set; }

        public string Value { get; set; }

        public string Icon { get; set; }
    }
}
