using System;

namespace Sollavo.Core.Collections
{
    /// <summary>
    /// Tells a LazyItemProvider how to key an item and how to create one for a key.
    /// </summary>
    public interface IItemProviderTraits<TKey, TItem>
    {
        TKey KeyOf(TItem item);

        TItem Create(TKey key);
    }

    /// <summary>
    /// A dictionary item provider whose items are created by the traits when first asked for.
    /// </summary>
    public class LazyItemProvider<TKey, TItem, TTraits> : DictionaryItemProvider<TKey, TItem>
        where TKey : IComparable<TKey>, IEquatable<TKey>
        where TTraits : IItemProviderTraits<TKey, TItem>, new()
    {
        private static readonly TTraits Traits = new TTraits();

        public LazyItemProvider()
            : base(Traits.KeyOf, Traits.Create)
        {
        }
    }
}
