/*
 * Pairs a fixed Variant id with a metadata store and forwards string-keyed lookups to that store.
 * Equals(key, value) is true only when a value exists for the key and CompareTo returns zero, so a
 * missing value yields false.
 */
using System;
using Sollavo.Core;
using Sollavo.Core.Collections;

using Sollavo.Core.Identity;
using Sollavo.Core.Metadata;
using Sollavo.Core.Storage;
using Sollavo.Core.Values;



namespace Sollavo.Runtime.Structure.Generic.StoredItem
{
  public class StoredItemDescriptor : IStoredItemDescriptor
  {
    private readonly Variant _id;
    private readonly IMetadata _metadata;

    public StoredItemDescriptor(Variant id, IMetadata metadata)
    {
      _id = id;
      _metadata = metadata;
    }

    /// <summary>
    /// Starts with an empty DictionaryMetadata, so the descriptor has a store even when no metadata
    /// is supplied.
    /// </summary>
    public StoredItemDescriptor(Variant id) : this (id, new DictionaryMetadata())
    {
    }

    #region IDescriptor Members

    public IMetadata Metadata
    {
      get { return _metadata; }
    }

    public Variant Id
    {
      get { return _id; }
    }

    #endregion

    public Variant GetValue(string key)
    {
      return _metadata.GetValue(key);
    }

    /// <summary>
    /// This overload is not an override of object.Equals. It compares the single metadata entry
    /// named by key with the given value.
    /// </summary>
    public bool Equals(string key, Variant value)
    {
      Variant current = _metadata.GetValue(key);
      return current != null && current.CompareTo(value) == 0;
    }
  }
}
