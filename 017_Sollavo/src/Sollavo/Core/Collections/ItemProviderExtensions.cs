/*
 * Helpers over item providers whose items expose their key as Id. They cover testing for presence,
 * lookup with optional creation, copying every item into another provider, an ordered comparison
 * of two providers, and picking an item by position or at random. The comparison walks both
 * providers' SortedItems side by side, aligned by Id. The first difference decides the result and
 * is logged at trace level.
 */
using System;
using System.Linq;

namespace Sollavo.Core.Collections
{
    public static class ItemProviderExtensions
    {
		private static readonly NLog.Logger  Log = NLog.LogManager.GetCurrentClassLogger ();


	    public static bool HasItem<TKey, TItem>(this IItemProvider<TKey, TItem> collection, TKey key)
            where TKey : IComparable<TKey>, IEquatable<TKey>
            where TItem : class, IIdentifiable<TKey>
        {
            // Relies on the provider returning null for a missing key, which the class constraint
            // on TItem makes possible.
            return collection.GetItem(key) != null;
        }

        public static TItem GetItem<TKey, TItem>(this IItemProvider<TKey, TItem> collection, TKey key, bool createIfNotFound)
            where TKey : IComparable<TKey>, IEquatable<TKey>
            where TItem : IIdentifiable<TKey>
        {
            if (!createIfNotFound) { return collection.GetItem(key); }

            bool created;
            return collection.GetOrCreateItem(key, out created);
        }

        public static void DuplicateIntoEmpty<TKey, TItemSource, TItemDest>(this IItemProvider<TKey, TItemSource> source, IItemProvider<TKey, TItemDest> dest, Action<TItemSource, TItemDest> duplicateItemContents)
            where TItemSource : IIdentifiable<TKey>
            where TItemDest : IIdentifiable<TKey>
            where TKey : IComparable<TKey>, IEquatable<TKey>
        {
            foreach (var sourceItem in source.Items)
            {
                // Each source Id is fetched or created in dest, and then the callback copies the
                // contents. Items already in dest are reused, and dest items with no counterpart
                // in source are left alone.
                var destItem = dest.GetItem<TKey, TItemDest>(sourceItem.Id, createIfNotFound: true);
                duplicateItemContents(sourceItem, destItem);
            }
        }

        public static int CompareItemProviderTo<TKey, TLeft, TRight>(this IItemProvider<TKey, TLeft> left, IItemProvider<TKey, TRight> right, Func<TLeft, TRight, int> compareItems)
            where TLeft : class, IIdentifiable<TKey>
            where TRight : class, IIdentifiable<TKey>
            where TKey : IComparable<TKey>, IEquatable<TKey>
        {
            // Pairs come aligned by comparing Ids, and a pair holding null on one side stands for
            // an Id present in only one provider. For example, with left Ids 1,2,3 and right Ids
            // 1,3, the pair (1,1) is compared first, and then the Id 2 pair with a null right side
            // returns 1.
            foreach (var t in left.SortedItems.AlignedZip(right.SortedItems, (i1,i2)=>i1.Id.CompareTo(i2.Id), includeMissingSequence1:true, includeMissingSequence2:true))
            {
                if (t.Item1 == null) 
                { 
                    if(Log.IsTraceEnabled) 
                        Log.Trace("ItemNull in CompareItemProviderTo: {0}, {1}", "<<null>>", t.Item2.Id);
                    
                    // A missing left item orders the left provider first (-1). A missing right
                    // item orders it after (1).
                    return -1; 
                }
                
                if (t.Item2 == null) 
                { 
                    if(Log.IsTraceEnabled) 
                        Log.Trace("ItemNull in CompareItemProviderTo: {0}, {1}", t.Item1.Id, "<<null>>");
                    
                    return 1; 
                }
                
                // compareItems runs only when both sides are present. Its first nonzero result is
                // returned unchanged, and 0 comes back only when every pair compared equal.
                var res = compareItems(t.Item1, t.Item2);
                if (res != 0)
                {
                    if(Log.IsTraceEnabled) 
                        Log.Trace("NotEqual in CompareItemProviderTo: {0}, {1}", t.Item1.Id, t.Item2.Id);
                    
                    return res;
                }
            }
            
            return 0;
    }

        public static TItem GetItemAtIndex<TKey, TItem>(this IItemProvider<TKey, TItem> collection, int index)
            where TKey : IComparable<TKey>, IEquatable<TKey>
            where TItem : IIdentifiable<TKey>
        {
            // Positions follow Items, the provider's unsorted order, with index 0 being the first
            // item. A negative index never reaches 0, so it throws just like an index at or past
            // the end.
            var ie = collection.Items.GetEnumerator();
            while (ie.MoveNext())
            {
                if (index == 0) { return ie.Current; }
                index--;
            }

            throw new IndexOutOfRangeException();
        }

        public static TItem RandomlyChooseItem<TKey, TItem>(this IItemProvider<TKey, TItem> collection, Random rnd)
            where TKey : IComparable<TKey>, IEquatable<TKey>
            where TItem : IIdentifiable<TKey>
        {
            // rnd.Next(Count) yields 0..Count-1, which is used as a position in SortedItems. With
            // Count 0, Next(0) returns 0, the loop body never runs, and the exception below is
            // thrown.
            var index = rnd.Next(collection.Count);
            var ie = collection.SortedItems.GetEnumerator();
            while (ie.MoveNext())
            {
                if (index == 0) { return ie.Current; }
                index--;
            }

            throw new IndexOutOfRangeException("Collection is empty, cannot randomly choose");
        }
    }
}
