// Stand-in for Prism v2's IEventAggregator (Microsoft.Practices.Composite.Events), which is not served.
namespace Microsoft.Practices.Composite.Events
{
    /// <summary>
    /// Hands out the one instance of each event type, so publishers and subscribers meet on it.
    /// </summary>
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }
}
