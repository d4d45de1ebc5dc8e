/*
 * Reads rows from a legacy database table and turns each one into a stored-item descriptor whose
 * id is a Guid. The constructor asks the mapper which metadata key maps to the id column, and
 * throws if there is none. ReadId adds a WHERE on that column to the helper-built SELECT, while
 * ReadAll walks every row. AddDescriptor converts each row's raw key to a Guid, hashing it first
 * when the key is flagged as hashed, and writes that Guid back into the row's metadata. Both
 * readers close the recordset and connection after reading.
 */
using System;
using System.Collections.Generic;

using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.StoredFormset.LegacyAtx;


namespace Sollavo.Runtime.Structure.Generic.StoredItem.LegacyAtx
{
  public class LegacyItemMetadataReader
  {
    private readonly LegacyDbReader _reader;
    private readonly LegacyDbContext _dbContext;
    private readonly IMetdataKeysToLegacyColumnNames _mapper;
    private readonly KeyValuePair<MetadataKey, string> _idPair;

    public LegacyItemMetadataReader(LegacyDbContext dbContext, IMetdataKeysToLegacyColumnNames tableDescription)
    {
      _dbContext = dbContext;
      _reader = new LegacyDbReader(_dbContext);
      _mapper = tableDescription;
      _idPair = LegacyMetadataReaderHelper.FindIdPair(_mapper, "Id");
      // A null key in the pair means no mapping for the id column was found, and without one no
      // row could be given an id.
      if(null == _idPair.Key)
      {
        throw new Exception("LegacyItemMetadataReader requires a key.");
      }
    }



    public IStoredItemDescriptor ReadId(Variant id)
    {
      IStoredItemDescriptor result = null;
      var descriptors = new List<IStoredItemDescriptor>();
      // Only string keys are wrapped in quotes. For example, a numeric key 42 gives "= 42", and a
      // string key O'Brien gives "= 'O''Brien'".
      var quote = _mapper.PrimaryKeyInfo.IsString ? "'" : "";

      var rs = _reader.Select(LegacyMetadataReaderHelper.CreateSql(_mapper) + " WHERE " + _idPair.Value + " = " + quote + EscapeSqlLiteral(id.AsString) + quote);
      // EOF straight after the select means no row matched, so the method returns null.
      if(!rs.EOF)
      {
        rs.MoveFirst();
        AddDescriptor(_mapper, rs, descriptors);
        result = descriptors[0];
      }
      _reader.CloseRecordsetAndConnection(rs);
      return result;
    }

    public IEnumerable<IStoredItemDescriptor> ReadAll()
    {
      var descriptors = new List<IStoredItemDescriptor>();

      var rs = _reader.Select(LegacyMetadataReaderHelper.CreateSql(_mapper));
      if(!rs.EOF)
      {
        rs.MoveFirst();
        while(!rs.EOF)
        {
          AddDescriptor(_mapper, rs, descriptors);
          rs.MoveNext();
        }
      }
      _reader.CloseRecordsetAndConnection(rs);
      return descriptors;
    }

    private static string EscapeSqlLiteral(string value)
    {
      // Doubling each single quote keeps the value inside its SQL literal, so a'b becomes a''b. A
      // null value is passed through unchanged.
      return value == null ? null : value.Replace("'", "''");
    }

    private void AddDescriptor(IMetdataKeysToLegacyColumnNames mapper, ADODB.Recordset rs, ICollection<IStoredItemDescriptor> descriptors)
    {
      var idValue = new Guid();
      var itemMetaData = LegacyMetadataReaderHelper.CreateItemProviderMetadata(mapper, rs);

      if(_idPair.Key != null)
      {
        var id = itemMetaData[_idPair.Key];
        // For hashed keys, the raw value is hashed as a string and the hash's string form is what
        // gets turned into a Guid. Otherwise the raw value's string is converted directly.
        idValue = LegacyGuidHelper.ToGuid(mapper.PrimaryKeyInfo.IsHash ? Hashing.BeginHashWithString(id.AsString).ToString() : id.AsString);
        // Overwriting the raw key with the Guid keeps the metadata's id entry equal to the
        // descriptor's Id.
        itemMetaData[_idPair.Key] = (Variant)idValue;
      }

      var descriptor = new StoredItemDescriptor((Variant)idValue, itemMetaData);
      descriptors.Add(descriptor);
    }
  }
}
