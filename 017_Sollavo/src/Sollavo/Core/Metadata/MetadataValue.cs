namespace Sollavo.Core.Metadata
{
	/// <summary>
	/// Identifies a metadata type and the related value. Acts as an adapter to combine MetadataTypeDescriptor with 
	/// concrete T values.
	/// </summary>
    public class MetadataValue<T> : IMetadataValue<T>
    {
		/// <summary>Private member variable for metadata type object</summary>
		private readonly MetadataTypeDescriptor _metadataType;

		/// <summary> constructor </summary>
		/// <param name="metadataType"> descriptor object for the metadata type </param>
		public MetadataValue(MetadataTypeDescriptor metadataType)
		{ _metadataType = metadataType; }

		/// <summary>See <see cref="IMetadataValue{T}" /> for more information </summary>
	    public T Value { get; set; }
		/// <summary>See <see cref="IIdentifiable{T}" /> for more information </summary>
		public MetadataTypeDescriptor Id
		{ get { return _metadataType; } }
		/// <summary>See <see cref="IMetadataValue{T}" /> for more information </summary>
		public MetadataTypeDescriptor MetadataType
		{ get { return _metadataType; } }
    }
}
