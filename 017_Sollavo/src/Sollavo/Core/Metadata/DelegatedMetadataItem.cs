/*
 * Wraps a getter and setter pair as a metadata item keyed by a descriptor. The value is never
 * stored here; each call reads from or writes to whatever host object is passed in.
 */
using System;

namespace Sollavo.Core.Metadata
{
	public class DelegatedMetadataItem<THost,TValue> : IDelegatedMetadataItem<THost,TValue>
	{
		private readonly Func<THost, TValue> _getter;
		private readonly Action<THost, TValue> _setter;

		public DelegatedMetadataItem(MetadataTypeDescriptor id, Func<THost,TValue> getter, Action<THost, TValue> setter)
		{
			Id = id;
			_getter = getter;
			_setter = setter;
		}
		public MetadataTypeDescriptor Id
		{
			get;
			private set;
		}

		public TValue GetValue(THost host)
		{
			return _getter(host);
		}

		public void SetValue(THost host, TValue value)
		{
			_setter(host, value);
		}
	}
}
