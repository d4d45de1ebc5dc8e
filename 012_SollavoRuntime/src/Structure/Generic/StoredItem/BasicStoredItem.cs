/*
 * Defines a base stored item that carries a Guid identity and a metadata store, plus a sealed
 * holder of the metadata keys that describe a company record. BasicStoredItem either makes a new
 * Guid or takes one from its caller, and it creates its metadata provider only on first access.
 * Only Id is marked as a data member, so data-contract serialization carries the identity but not
 * the metadata. Each CompanyMetadata key pairs a string name constant with a persisted
 * MetadataKey. All of them are typed string except CompanyId, which is typed Guid.
 */
using System;
using System.Runtime.Serialization;



using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;


namespace Sollavo.Runtime.Structure.Generic.StoredItem
{
  [DataContract]
  public class BasicStoredItem : IIdentifiable<Guid>, IMetadataItemProvider
  {
    public BasicStoredItem()
    {
      // Each item built this way gets its own freshly generated identity.
      Id = Guid.NewGuid();
    }

    /// <summary>
    /// Callers that already know the identity use this overload; StoredItemLegacyAdapter.Load
    /// reaches it through Activator with the descriptor's Guid.
    /// </summary>
    public BasicStoredItem(Guid id)
    {
      Id = id;
    }


    /// <summary>
    /// The private setter still lets DataContractSerializer fill Id, and that serializer does not
    /// run constructors, so a deserialized item's Id comes only from the stream.
    /// </summary>
    [DataMember]
    public Guid Id { get; private set; }

    /// <summary>
    /// The provider is created on the first read and reused after that. Because _metadata is not a
    /// data member, a deserialized item starts with it null and gets a new provider on first
    /// access.
    /// </summary>
    public IItemProvider<MetadataKey, IMetadataValue> MetadataValues
    {
      get { return _metadata ?? (_metadata = new LazyItemProvider<MetadataKey, IMetadataValue, MetadataItemProviderTraits>()); }
    }

    private IItemProvider<MetadataKey, IMetadataValue> _metadata;
  }

  public sealed class CompanyMetadata
  {


    /// <summary>
    /// These constants must stay equal to the Name of the matching MetadataKey below, because code
    /// that looks keys up by name relies on the two agreeing.
    /// </summary>
    public const string CompanyNameName = "CompanyName";
    public const string CompanyEINorSSNName = "CompanyEINorSSN";
    public const string CompanyCareOfNameName = "CompanyCareOfName";
    public const string CompanyStreetAddressName = "CompanyStreetAddress";
    public const string CompanyCityName = "CompanyCity";
    public const string CompanyStateName = "CompanyState";
    public const string CompanyZipName = "CompanyZip";
    public const string CompanyPhoneNumberName = "CompanyPhoneNumber";
    public const string CompanyFaxNumberName = "CompanyFaxNumber";
    public const string CompanyEmailName = "CompanyEmail";
    public const string CompanyStateIDName = "CompanyStateID";
    public const string CompanyIdName = "CompanyId";


    public static readonly MetadataKey CompanyName = new MetadataKey { Name = CompanyNameName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey CompanyEINorSSN = new MetadataKey { Name = CompanyEINorSSNName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey CompanyCareOfName = new MetadataKey { Name = CompanyCareOfNameName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey CompanyStreetAddress = new MetadataKey { Name = CompanyStreetAddressName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey CompanyCity = new MetadataKey { Name = CompanyCityName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey CompanyState = new MetadataKey { Name = CompanyStateName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey CompanyZip = new MetadataKey { Name = CompanyZipName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey CompanyPhoneNumber = new MetadataKey { Name = CompanyPhoneNumberName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey CompanyFaxNumber = new MetadataKey { Name = CompanyFaxNumberName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey CompanyEmail = new MetadataKey { Name = CompanyEmailName, IntrinsicType = typeof(string), PersistValue = true };
    public static readonly MetadataKey CompanyStateID = new MetadataKey { Name = CompanyStateIDName, IntrinsicType = typeof(string), PersistValue = true };
    /// <summary>
    /// This is the one company key with a Guid IntrinsicType; every other key in this class carries
    /// a string.
    /// </summary>
    public static readonly MetadataKey CompanyId = new MetadataKey { Name = CompanyIdName, IntrinsicType = typeof(Guid), PersistValue = true };
  }
}
