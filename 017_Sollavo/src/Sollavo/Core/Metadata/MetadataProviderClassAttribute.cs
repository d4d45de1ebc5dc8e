using System;

namespace Sollavo.Core.Metadata
{
	/// <summary>
	/// Simplistic attribute for decorating a metadata type to denote
	/// a type that provides some common supplamental metadata assoicated with the 
	/// supplied type. On an assembly it names a provider whose descriptors the registry registers.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = true)]
	public class MetadataProviderClassAttribute : Attribute
	{
		/// <summary>
		/// Main constructor for this simple attribute.
		/// </summary>
		/// <param name="providerType">Type that is to be used to create metadata values for this
		/// type.</param>
		public MetadataProviderClassAttribute(Type providerType)
		{
			ProviderType = providerType;
		}
		/// <summary>
		/// Gets the type of the provider.
		/// </summary>
		public Type ProviderType { get; private set; }
	}
}
