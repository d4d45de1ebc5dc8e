/*
 * Reads formset descriptors from the legacy account rows whose template flag is false and turns
 * each row into a FormsetDescriptor. The SELECT comes from the column mapper. The id column is
 * looked up once in the constructor, and each row's legacy id string is converted to a Guid that
 * becomes both the FormsetId and the stored metadata value. Each read opens and closes its own
 * connection through LegacyDbReader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Metadata;
using ADODB;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset.LegacyAtx
{
	public class LegacyFormsetMetadataReader
	{
		private readonly LegacyDbReader _reader;
		private readonly LegacyDbContext _dbContext;

		private readonly IMetdataKeysToLegacyColumnNames _mapper;
		private readonly KeyValuePair<MetadataKey, string> _idPair;
		public LegacyFormsetMetadataReader(LegacyDbContext dbContext, IMetdataKeysToLegacyColumnNames tableDescription)
		{
			_dbContext = dbContext;
			_reader = new LegacyDbReader(_dbContext);
			_mapper = tableDescription;
			// If no key name ends with ".Id", Key stays null and every descriptor gets Guid.Empty.
			_idPair = LegacyMetadataReaderHelper.FindIdPair(_mapper, ".Id");
		}

		public IFormsetDescriptor ReadId(Guid id)
		{
			IFormsetDescriptor descriptor = null;

			var descriptors = new List<IFormsetDescriptor>();
			
			// The filter is appended to CreateSql output, which has no WHERE clause of its own;
			// the id is matched in its legacy string form from LegacyGuidHelper.
			ADODB.Recordset rs = _reader.Select(LegacyMetadataReaderHelper.CreateSql(_mapper) + " where tblAccounts.fTemplate=False AND tblAccounts.pkAccountGUID = '" + LegacyGuidHelper.ToLegacyGuid(id) + "'");

			if (!rs.EOF)
			{
				rs.MoveFirst();

				AddFormsetDescriptor(_mapper, rs, descriptors);

				// Only the first matching row is used; when there are no rows the method returns
				// null.
				descriptor = descriptors[0];
			}

			_reader.CloseRecordsetAndConnection(rs);

			return descriptor;
		}

		public IEnumerable<IFormsetDescriptor> ReadAll()
		{
			var descriptors = new List<IFormsetDescriptor>();

			// The result is a List, so callers can enumerate it repeatedly without running the
			// query again.
			ADODB.Recordset rs = _reader.Select(LegacyMetadataReaderHelper.CreateSql(_mapper) + " where tblAccounts.fTemplate=False");

			if (!rs.EOF)
			{
				rs.MoveFirst();

				while (!rs.EOF)
				{
					AddFormsetDescriptor(_mapper, rs, descriptors);

					rs.MoveNext();
				}
			}

			_reader.CloseRecordsetAndConnection(rs);

			return descriptors;
		}

		void AddFormsetDescriptor(IMetdataKeysToLegacyColumnNames mapper, ADODB.Recordset rs, ICollection<IFormsetDescriptor> descriptors)
		{
			ItemProviderMetadata mdProvider = LegacyMetadataReaderHelper.CreateItemProviderMetadata(mapper, rs);

			var id = Guid.Empty;
			if (_idPair.Key != null)
			{
				var v = mdProvider[_idPair.Key];
				id = LegacyGuidHelper.ToGuid(v.AsString);
				// The legacy string in the metadata is replaced by the Guid, so the metadata id
				// equals the FormsetId.
				mdProvider[_idPair.Key] = id;
			}

			var descriptor = new FormsetDescriptor(new FormsetId(id), mdProvider);
			descriptors.Add(descriptor);
		}
	}
}
