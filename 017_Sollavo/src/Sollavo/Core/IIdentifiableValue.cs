using System;

namespace Sollavo.Core
{
    /// <summary>
    /// A value identified by a key, as metadata values are by their type descriptor.
    /// </summary>
    public interface IIdentifiableValue<TKey, TValue> : IIdentifiable<TKey> where TKey : IComparable<TKey>, IEquatable<TKey>
    {
        TValue Value { get; set; }
    }
}
