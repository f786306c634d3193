namespace CreditCardManager.Behaviors
{
    /// <summary>
    /// The event-to-command behavior for views such as ListView and Switch.
    /// </summary>
    public class EventToCommandBehavior : VisualElementEventToCommandBehavior
    {
    }
}
