using System.Runtime.Serialization;

namespace Sollavo.Core.Metadata
{
	/// <summary>
	/// Interface implemented by providers of <see cref="IMetadata{T}"/> data.
	/// </summary>
	/// <typeparam name="T">Type of the item that is to be notated with metadata.</typeparam>
	/// <remarks>The supplied instance is used to obtain the instance of <code>IMetadata</code>
	/// that describes instance variables - everytime a value is desired,
	/// the provider is consulted
	/// for the Metadata instance.</remarks>
	public interface IMetadataProvider<T>
	{
		/// <summary>
		/// Excluded from data-contract serialization, so metadata is rebuilt rather than persisted
		/// with the owner.
		/// </summary>
		[IgnoreDataMember]
		IMetadata<T> Metadata { get; }
	}

	/// <summary>
	/// This class lazily instantiates a metadata object on demand.
	/// </summary>
	[DataContract]
	public class LazyMetadataProvider<T> : IMetadataProvider<T>
	{
		private readonly System.Lazy<IMetadata<T>> _metadata;

		/// <summary>
		/// The factory runs at most once, on the first Metadata read, using Lazy's default
		/// thread-safe mode.
		/// </summary>
		public LazyMetadataProvider(System.Func<IMetadata<T>> metadataFactory)
		{
			_metadata = new System.Lazy<IMetadata<T>>(metadataFactory);
		}

		[IgnoreDataMember]
		public IMetadata<T> Metadata
		{
			get { return _metadata.Value; }
		}
	}
}
