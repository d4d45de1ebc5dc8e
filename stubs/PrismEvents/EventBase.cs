namespace Microsoft.Practices.Composite.Events
{
    /// <summary>
    /// Base of the events an IEventAggregator hands out.
    /// </summary>
    public abstract class EventBase
    {
    }
}
