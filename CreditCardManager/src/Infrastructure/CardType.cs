/*
 * Card networks numbered from 1 with Other first; default 0 matches no member.
 */
namespace CreditCardManager.Infrastructure
{
    public enum CardType
    {
        Other = 1,
        Visa,
        Mastercard,
        Maestro,
        AmericanExpress,
        Discover
    }
}
