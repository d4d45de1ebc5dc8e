/*
 * Presents one legacy formset as a read-only IStoredFormset. Its id and metadata come from the
 * descriptor given at construction. Load reads the data from a folder under the context's Root
 * that is named by the legacy form of the id. Save and Attachments throw NotSupportedException.
 */
using System;
using System.IO;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Values.Services;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data;
using Sollavo.Runtime.Structure.Forms.Data.LegacyAtxSerialization;
using Sollavo.Runtime.Structure.Forms.StoredFormset.LegacyAtx;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset.LegacyAtx
{
	public class StoredFormsetLegacyAdapter : IStoredFormset, IIdentifiable<FormsetId>
	{
		readonly Func<string, IFormsetData> _factory;
		private readonly IFormsetDescriptor _descriptor;
		private readonly LegacyDbContext _dbContext;
		private readonly IMetdataKeysToLegacyColumnNames _tableDescription;
		private readonly IArrayCreator _arrayCreator;

		public StoredFormsetLegacyAdapter(IFormsetDescriptor descriptor, LegacyDbContext dbContext, IMetdataKeysToLegacyColumnNames tableDescription, Func<string, IFormsetData> factory, IArrayCreator arrayCreator)
		{
			_descriptor = descriptor;
			_dbContext = dbContext;
			_tableDescription = tableDescription;
			_factory = factory;
			_arrayCreator = arrayCreator;
		}

		public FormsetId Id
		{
			get
			{
				return _descriptor.Id;
			}
		}

		public IItemProvider<Variant, IAttachment> Attachments
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public IFormsetDescriptor GetDescriptor()
		{
			return _descriptor;
		}

		public IFormsetData Load(string password = null)
		{
			// The folder is Root\<legacy id>, where the legacy id is the Guid behind the FormsetId
			// converted by LegacyGuidHelper; the password is not used.
			IFormsetData data = new LegacyAtxDeltaReader().ReadFormsetFromFolder(new DirectoryInfo(Path.Combine(_dbContext.Root.FullName, LegacyGuidHelper.ToLegacyGuid((Guid)this.Id))), _arrayCreator);
			// The descriptor's metadata, read from the database columns, is copied into the loaded
			// data's metadata.
			this.GetDescriptor().Metadata.CopyTo(data.AsMetadata(), false);
			return data;
		}

		public IFormsetData Load(string salt, string hash)
		{
			// Salt and hash are ignored, so this is the same as an unprotected load.
			return this.Load(null);
		}

		public void Save(IFormsetData data)
		{
			throw new NotSupportedException();
		}
	}
}
