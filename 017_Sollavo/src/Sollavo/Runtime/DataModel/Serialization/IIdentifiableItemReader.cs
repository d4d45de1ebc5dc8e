using System;
using Sollavo.Core;

namespace Sollavo.Runtime.DataModel.Serialization
{
	// Not dependent upon actual model item id or item types on which it acts.
	public interface IIdentifiableItemReader<out TKey, in TItem> 
		where TKey : IComparable<TKey>, IEquatable<TKey> 
		where TItem : IIdentifiable<TKey>
	{
		/// <summary>
		/// Read order must match the writer: the count first, then for each item its key followed
		/// by its data.
		/// </summary>
		int ReadCount();
		TKey ReadKey();
		/// <summary>
		/// Fills an item the caller has already created, presumably from the key just read.
		/// </summary>
		void ReadItem(TItem item);
	}
}
