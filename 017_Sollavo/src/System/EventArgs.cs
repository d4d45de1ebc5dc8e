using System;

namespace System
{
    /// <summary>
    /// Extends the <see cref="T:System.EventArgs" /> class in order to include type-safe, read-only data.
    /// </summary>
    /// <typeparam name="T">The type of the data for the event.</typeparam>
    public class EventArgs<T> : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventArgs{T}" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public EventArgs( T data )
        {
            _data = data;
        }

        /// <summary>
        /// Gets the data for this event.
        /// </summary>
        /// <value>The data for this event.</value>
        public T Data => _data;

        /// <summary>
        /// Set only in the constructor, so the reference cannot be replaced, though a mutable T can
        /// still change.
        /// </summary>
        private readonly T _data;
    }
}
