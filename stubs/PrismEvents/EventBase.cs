// Stand-in for Prism v2's EventBase (Microsoft.Practices.Composite.Events), which is not served.
namespace Microsoft.Practices.Composite.Events
{
    /// <summary>
    /// Base of the events an IEventAggregator hands out.
    /// </summary>
    public abstract class EventBase
    {
    }
}
