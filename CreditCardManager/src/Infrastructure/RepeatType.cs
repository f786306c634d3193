/*
 * Repeat intervals for local notifications; Month has value 0, and None marks a notification that
 * does not repeat.
 */
namespace CreditCardManager.Infrastructure
{
    public enum RepeatType
    {
        Month,
        None,
    }
}
