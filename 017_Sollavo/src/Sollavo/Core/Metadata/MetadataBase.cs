/*
 * Turns the storage hooks a subclass supplies (GetMetadataValue with a create flag,
 * CreateMetadataValue, DoDeleteValue, HasValue and Clear) into get, set and delete operations that
 * raise MetadataChanged. The indexer forwards to the virtual GetValue and SetValue, so overriding
 * either one changes the indexer too. Clear is abstract here and raises no event itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Sollavo.Core.Metadata
{
	public abstract class MetadataBase<T> : IMetadata<T>
	{
		public abstract IEnumerator<IMetadataValue<T>> GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		protected abstract IMetadataValue<T> GetMetadataValue(MetadataTypeDescriptor key, bool createIfNotFound);
		protected abstract IMetadataValue<T> CreateMetadataValue(MetadataTypeDescriptor key);
		protected abstract void DoDeleteValue(MetadataTypeDescriptor key);

		protected virtual void OnMetadataChanged(MetadataChangeKind eventKind,
												 MetadataTypeDescriptor typeDescriptor,
												 IMetadataValue<T> value)
		{
			// Copying the handler to a local keeps a subscriber that unsubscribes between the
			// check and the call from causing a null invocation.
			EventHandler<MetadataChangedEventArgs<T>> ev = MetadataChanged;
			if (ev != null) ev(this, new MetadataChangedEventArgs<T>(eventKind, typeDescriptor, value));
		}

		public event EventHandler<MetadataChangedEventArgs<T>> MetadataChanged;

		public T this[MetadataTypeDescriptor key]
		{
			get { return GetValue(key); }
			set { SetValue(key, value); }
		}

		/// <summary>
		/// Creates the entry if needed, assigns the value, then raises Modify, both for new keys
		/// and for existing ones, even when the value is unchanged.
		/// </summary>
		public virtual IMetadataValue<T> SetValue(MetadataTypeDescriptor key, T value)
		{
			IMetadataValue<T> result = GetMetadataValue(key, true);
			result.Value = value;
			OnMetadataChanged(MetadataChangeKind.Modify, key, result);
			return result;
		}

		public virtual T GetValue(MetadataTypeDescriptor key)
		{
			IMetadataValue<T> result = GetMetadataValue(key);
			if (result != null)
			{
				return result.Value;
			}
			// A missing key throws here; HasValue or GetMetadataValue probe without an exception.
			throw new MetadataException("Unable to find the Metadata value for {0}".FormatWith(key.ToString()));
		}

		public abstract bool HasValue(MetadataTypeDescriptor key);

		public virtual IMetadataValue<T> GetMetadataValue(MetadataTypeDescriptor key)
		{
			return GetMetadataValue(key, false);
		}

		public void DeleteValue(MetadataTypeDescriptor key)
		{
			// The old value is fetched before deletion so the Delete event can carry it. The event
			// is raised even when the key was absent, in which case its value is null.
			IMetadataValue<T> oldValue = GetMetadataValue(key);
			DoDeleteValue(key);
			OnMetadataChanged(MetadataChangeKind.Delete, key, oldValue);
		}

		public abstract void Clear();
	}
}
