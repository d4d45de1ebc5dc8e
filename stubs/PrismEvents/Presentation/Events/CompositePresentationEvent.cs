// Stand-in for Prism v2's CompositePresentationEvent<TPayload> (Microsoft.Practices.Composite.Presentation.Events),
// which is not served: Publish only, as 012's JumpToEvent and JumpToCommand use it.
using Microsoft.Practices.Composite.Events;

namespace Microsoft.Practices.Composite.Presentation.Events
{
    /// <summary>
    /// An event carrying a TPayload. Nothing here subscribes to one, so publishing reaches no one.
    /// </summary>
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        public virtual void Publish(TPayload payload)
        {
        }
    }
}
