/*
 * Binds a delegated metadata item to one host object so it can act as an ordinary metadata value.
 * Each Value read or write runs the item's delegates at that moment, and both Id and MetadataType
 * report the item's descriptor.
 */
namespace Sollavo.Core.Metadata
{
	public class DelegatedMetadataValue<THost, TValue> : IMetadataValue<TValue>
	{
		private readonly THost _host;
		private readonly IDelegatedMetadataItem<THost, TValue> _proxy;

		public DelegatedMetadataValue(IDelegatedMetadataItem<THost, TValue> proxy, THost host)
		{
			_proxy = proxy;
			_host = host;
		}

		public TValue Value
		{
			get
			{
				return _proxy.GetValue(_host);
			}
			set
			{
				_proxy.SetValue(_host, value);
			}
		}

		public MetadataTypeDescriptor Id
		{
			get { return _proxy.Id; }
		}

		public MetadataTypeDescriptor MetadataType
		{
			get { return _proxy.Id; }
		}
	}
}
