using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Collections
{
	/// <summary>
	/// An item provider that never holds anything: Count is zero, the enumerations are empty, and
	/// both lookups return default without creating anything.
	/// </summary>
	public class EmptyItemProvider<TKey, TValue>: IItemProvider<TKey, TValue>
	{
		public int Count
		{
			get { return 0; }
		}

		public IEnumerable<TValue> Items
		{
			get { return Enumerable.Empty<TValue>(); }
		}
		
		public IEnumerable<TValue> SortedItems
		{
			get { return Enumerable.Empty<TValue>(); }
		}
		
		public IEnumerable<KeyValuePair<TKey, TValue>> SortedItemsWithKey
		{
			get { return Enumerable.Empty<KeyValuePair<TKey, TValue>>(); }
		}
		
		public void Clear()
		{
		}

		public TValue GetItem(TKey key)
		{
			return default(TValue);
		}

		public TValue GetOrCreateItem(TKey key, out bool created)
		{
		    created = false;
			return default(TValue);
		}

	    /// <summary>
	    /// ChangeKey and Delete return true for any keys, although there is no item to change or
	    /// remove.
	    /// </summary>
	    public bool ChangeKey(TKey oldKey, TKey newKey)
	    {
	        return true;
	    }

	    public bool Delete(TKey key)
	    {
	        return true;
	    }
	}
}
