using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
	public static class ListExtensions
	{
		/// <summary>
		/// Merges sorted source into sorted dest in place: compare below 0 means the dest item is
		/// gone, above 0 means the source item is new, 0 means update. Both lists must be sorted
		/// the same way.
		/// </summary>
		public static void UpdateOrderedList<TDst, TSrc>(this IList<TDst> dest, IList<TSrc> source,
			Func<TDst, TSrc, int> compare, Func<TSrc, TDst> create, Action<TDst, TSrc> update)
		{
			var itSrc = source.GetEnumerator();
			int idxDst = 0;

			// An empty source returns early and leaves dest untouched rather than clearing it.
			if (!itSrc.MoveNext())
				return;

			var itSrcValue = itSrc.Current;

			// Skip destination values that have been removed in source.
			while (idxDst < dest.Count && compare(dest[idxDst], itSrcValue) < 0)
			{
				dest.RemoveAt(idxDst);
			}

			// Add / Update any elements in destination.
			do
			{
				itSrcValue = itSrc.Current;
				// Drop destination values that have been removed in source.
				while (idxDst < dest.Count && compare(dest[idxDst], itSrcValue) < 0)
				{
					dest.RemoveAt(idxDst);
				}
				if (idxDst < dest.Count)
				{
					// If the value from the source is in front of the value from the destination, insert it.
					if (compare(dest[idxDst], itSrcValue) > 0)
					{
						// Insert a new value into the destination in the proper place
						dest.Insert(idxDst, create(itSrcValue));
					}
					else
					{
						// Update the value in the destination list
						update(dest[idxDst], itSrcValue);
					}
				}
				else
				{
					// Add a new element to the destination.
					dest.Add(create(itSrcValue));
				}
				++idxDst;

			} while (itSrc.MoveNext());

			// Whatever is left past the last source item is dropped, so dest ends as long as
			// source.
			while (idxDst < dest.Count)
			{
				dest.RemoveAt(idxDst);
			}
		}
	}
}
