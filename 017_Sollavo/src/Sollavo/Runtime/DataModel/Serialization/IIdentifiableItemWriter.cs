using System;
using Sollavo.Core;

namespace Sollavo.Runtime.DataModel.Serialization
{
    // Not dependent upon actual model item id or item types on which it acts.
    public interface IIdentifiableItemWriter<in TKey, in TItem>
		where TKey : IComparable<TKey>, IEquatable<TKey>
		where TItem : IIdentifiable<TKey>
    {
		/// <summary>
		/// Write the count first, then for each item its key and then its data. The reader expects
		/// exactly this order.
		/// </summary>
		void WriteCount(int count);
        void WriteKey(TKey key);
		void WriteItem(TItem item);
    }
}
