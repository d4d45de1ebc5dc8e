/*
 * Abstract base that leaves item count, enumeration and lookup by key to subclasses; keys must be
 * comparable and equatable, and items identifiable by that key type.
 */
using System;
using System.Collections.Generic;
using Sollavo.Core;

namespace Sollavo.Runtime.Presentation.Records
{
    public abstract class ArrayItemAdaptorBase<TKey, TValue> : IArrayItemAdaptor<TKey, TValue>
        where TKey : IComparable<TKey>, IEquatable<TKey>
        where TValue : IIdentifiable<TKey>
    {
        public abstract int Count { get; }
        public abstract IEnumerable<TValue> Items { get; }
        public abstract TValue GetItem(TKey key);
    }
}
