/*
 * Repeat intervals for local notifications; Month, the only member, has value 0.
 */
namespace CreditCardManager.Infrastructure
{
    public enum RepeatType
    {
        Month,
    }
}
