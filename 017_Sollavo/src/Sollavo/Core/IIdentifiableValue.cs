using System;

namespace Sollavo.Core
{
    /// <summary>
    /// A value identified by a key, as metadata values are by their type descriptor (read and
    /// written as an IValue, as their callers cast them).
    /// </summary>
    public interface IIdentifiableValue<TKey, TValue> : IIdentifiable<TKey>, IValue<TValue> where TKey : IComparable<TKey>, IEquatable<TKey>
    {
        TValue Value { get; set; }
    }
}
