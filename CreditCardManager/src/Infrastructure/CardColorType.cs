/*
 * Names the card colours; numbering starts at 1, so default 0 names none.
 */
namespace CreditCardManager.Infrastructure
{
    public enum CardColorType
    {
        Blue = 1,
        Pink,
        Gray
    }
}
