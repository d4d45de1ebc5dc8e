/*
 * Exposes observable streams of collection changes: each added item, each deleted key, and each
 * key rename as an old and new key pair.
 */
using System;

namespace Sollavo.Core.Collections
{
    public interface IItemProviderChanges<TKey, TItem> where TKey : IComparable<TKey>, IEquatable<TKey>
    {
        IObservable<TItem> ItemsAdded { get; }
        IObservable<TKey> ItemsDeleted { get; }
        IObservable<Tuple<TKey, TKey>> KeyChanges { get; }
    }
}
