using System.Collections.Generic;

namespace Sollavo.Core.Collections
{
    /// <summary>
    /// Provides item collection functionality. Can be used to store lightweight atom
    /// containers in a relational type structure.
    /// </summary>
    /// <typeparam name="TKey">Specifies the type of keys.</typeparam>
    /// <typeparam name="TItem">Specifies the type of items.</typeparam>
    public class DictionaryItemProvider<TKey, TItem> : ItemProviderContainerBase<TKey, TItem, IDictionary<TKey,TItem>>
        where TKey : System.IComparable<TKey>, System.IEquatable<TKey>
    {
        /// <summary>
        /// Uses a fresh unsorted Dictionary, so SortedItemsWithKey comes back in dictionary order.
        /// </summary>
        public DictionaryItemProvider(
            System.Func<TItem, TKey> keyExtractor, 
            System.Func<TKey, TItem> createItem, 
            System.Action<TItem, TKey> changeItemKey = null, 
            System.Action<TItem> onDeleteItem = null)
            : this(new System.Collections.Generic.Dictionary<TKey,TItem>(), keyExtractor, createItem, changeItemKey, onDeleteItem)
        {
        }

        /// <summary>
        /// For items that know their key (IIdentifiable); kept sorted by key.
        /// </summary>
        public DictionaryItemProvider(
            System.Func<TKey, TItem> createItem,
            System.Action<TItem, TKey> changeItemKey = null,
            System.Action<TItem> onDeleteItem = null)
            : this(Comparer<TKey>.Default, createItem, changeItemKey, onDeleteItem)
        {
        }

        public DictionaryItemProvider(
            IComparer<TKey> comparer,
            System.Func<TKey, TItem> createItem,
            System.Action<TItem, TKey> changeItemKey = null,
            System.Action<TItem> onDeleteItem = null)
            : this(new SortedDictionary<TKey, TItem>(comparer), i => ((IIdentifiable<TKey>)i).Id, createItem, changeItemKey, onDeleteItem)
        {
        }

        /// <summary>
        /// Passing a sorted dictionary here makes SortedItemsWithKey truly ordered by key.
        /// </summary>
        public DictionaryItemProvider(
            IDictionary<TKey,TItem> container, 
            System.Func<TItem, TKey> keyExtractor, 
            System.Func<TKey, TItem> createItem, 
            System.Action<TItem, TKey> changeItemKey = null,
            System.Action<TItem> onDeleteItem = null)
            : base(container, keyExtractor, createItem, changeItemKey, onDeleteItem)
        {
        }
    }
}
