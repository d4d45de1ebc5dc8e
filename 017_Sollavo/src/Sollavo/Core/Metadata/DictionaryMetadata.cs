/*
 * Keeps metadata values in a dictionary keyed by descriptor and supplies the storage hooks that
 * MetadataBase calls for lookup, creation, deletion and clearing. Entries are created only when a
 * lookup asks to create them, and the parameterless constructor uses a ConcurrentDictionary.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace Sollavo.Core.Metadata
{
	public class DictionaryMetadata<T> : MetadataBase<T>
	{
		private readonly IDictionary<MetadataTypeDescriptor, IMetadataValue<T>> _valueList;

		public DictionaryMetadata(IDictionary<MetadataTypeDescriptor, IMetadataValue<T>> dictionary)
		{
			_valueList = dictionary;
		}

		public DictionaryMetadata()
			: this(new ConcurrentDictionary<MetadataTypeDescriptor, IMetadataValue<T>>())
		{
		}

		public override IEnumerator<IMetadataValue<T>> GetEnumerator()
		{
			return _valueList.Values.GetEnumerator();
		}

		public override bool HasValue(MetadataTypeDescriptor key)
		{
			return _valueList.ContainsKey(key);
		}

		protected override IMetadataValue<T> CreateMetadataValue(MetadataTypeDescriptor key)
		{
			return new MetadataValue<T>(key);
		}

		protected override IMetadataValue<T> GetMetadataValue(MetadataTypeDescriptor key, bool createIfNotFound)
		{
			IMetadataValue<T> result;
			if (!_valueList.TryGetValue(key, out result))
			{
				if (createIfNotFound)
				{
					result = CreateMetadataValue(key);
					// On a ConcurrentDictionary, GetOrAdd returns the stored object if another
					// thread added the key first. Every caller then shares that one object, and
					// the freshly created one is dropped.
					var concurrentList = _valueList as ConcurrentDictionary<MetadataTypeDescriptor, IMetadataValue<T>>;
					if (concurrentList != null)
						result = concurrentList.GetOrAdd(result.Id, result);
					else
						// On a non-concurrent store, Add throws if the key was inserted between the TryGetValue and this call.
						_valueList.Add(result.Id, result); 
				}
			}
			return result;
		}

		public override void Clear()
		{
			_valueList.Clear();
		}

		protected override void DoDeleteValue(MetadataTypeDescriptor key)
		{
			// A key that is absent is ignored.
			_valueList.Remove(key);
		}
	}
}
