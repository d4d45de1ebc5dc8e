namespace Microsoft.Practices.Composite.Events
{
    /// <summary>
    /// Names one subscription to an event.
    /// </summary>
    public class SubscriptionToken
    {
    }
}
