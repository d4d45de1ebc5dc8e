// Stand-in for Prism v2's SubscriptionToken (Microsoft.Practices.Composite.Events), which is not served.
namespace Microsoft.Practices.Composite.Events
{
    /// <summary>
    /// Names one subscription to an event.
    /// </summary>
    public class SubscriptionToken
    {
    }
}
