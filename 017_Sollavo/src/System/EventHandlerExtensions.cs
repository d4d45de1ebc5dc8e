/*
 * Invokes an event handler with the given sender and arguments when it is non-null, and does
 * nothing otherwise.
 */
namespace System
{
    public static class EventHandlerExtensions
    {
        public static void RaiseEvent<T>( this EventHandler<T> target, object sender, T eventArgs )
            where T : EventArgs
        {
            var currentTarget = target;
            if (currentTarget != null)
            {
                currentTarget( sender, eventArgs );
            }
        }
    }
}
