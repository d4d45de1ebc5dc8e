using System;

namespace Sollavo.Core
{
    /// <summary>
    /// A value that may be absent: a delta holds one for each thing it may change, and an empty one
    /// means "no change".
    /// </summary>
    public interface IOptional<out T>
    {
        bool HasValue { get; }

        T Value { get; }

        /// <summary>
        /// Hands the value to the action only when there is one.
        /// </summary>
        void ApplyTo(Action<T> action);
    }

    public sealed class Optional<T> : IOptional<T>
    {
        public static readonly Optional<T> Empty = new Optional<T>(false, default(T));

        private readonly T _value;

        internal Optional(bool hasValue, T value)
        {
            HasValue = hasValue;
            _value = value;
        }

        public bool HasValue { get; }

        public T Value
        {
            get
            {
                if (!HasValue)
                    throw new InvalidOperationException("The optional holds no value.");
                return _value;
            }
        }

        public void ApplyTo(Action<T> action)
        {
            if (HasValue)
                action(_value);
        }
    }

    public static class Optional
    {
        public static Optional<T> Create<T>(T value)
        {
            return new Optional<T>(true, value);
        }

        /// <summary>
        /// An explicit reset: it holds a value, the default (null for a reference).
        /// </summary>
        public static Optional<T> CreateNull<T>()
        {
            return new Optional<T>(true, default(T));
        }

        /// <summary>
        /// No value: "no change".
        /// </summary>
        public static Optional<T> CreateEmpty<T>()
        {
            return Optional<T>.Empty;
        }
    }
}
