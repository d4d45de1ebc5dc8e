/*
 * Keeps metadata values in a list and finds each one by a linear search that compares its
 * MetadataType with the key through the descriptor's == operator, meaning by Name and Id.
 * Enumeration follows insertion order, and a value is appended the first time a lookup creates its
 * key.
 */
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Core.Metadata
{
	public class ListMetadata<T>:  MetadataBase<T>
	{
		private readonly IList<IMetadataValue<T>> _valueList;

		public ListMetadata(IList<IMetadataValue<T>> list)
		{
			_valueList = list;
		}

		public ListMetadata()
			:this(new List<IMetadataValue<T>>())
		{
		}

		public override IEnumerator<IMetadataValue<T>> GetEnumerator()
		{
			return _valueList.GetEnumerator();
		}

		protected override IMetadataValue<T> GetMetadataValue(MetadataTypeDescriptor key, bool createIfNotFound)
		{
			IMetadataValue<T> result = 
				(from mdv in _valueList
				where mdv.MetadataType == key
				select mdv).FirstOrDefault();
			if(result == null)
			{
				if (createIfNotFound)
				{
					result = CreateMetadataValue(key);
					_valueList.Add(result);
				}
					
			}
			return result;
		}

		protected override IMetadataValue<T> CreateMetadataValue(MetadataTypeDescriptor key)
		{
			return new MetadataValue<T>(key);
		}

		/// <summary>
		/// Removes only the first entry whose MetadataType matches; a missing key does nothing.
		/// </summary>
		protected override void DoDeleteValue(MetadataTypeDescriptor key)
		{
			IMetadataValue<T> value =
				(from mdv in _valueList
				where mdv.MetadataType == key
				select mdv).FirstOrDefault();
			if (value != null)
			{
				_valueList.Remove(value);
			}
		}

		public override void Clear()
		{
			_valueList.Clear();
		}

		public override bool HasValue(MetadataTypeDescriptor key)
		{
			return (from mdv in _valueList
				where mdv.MetadataType == key
				select mdv).Any();
		}
	}
}
