/*
 * Wraps an item provider of formset descriptors so callers get IStoredFormset items. Each
 * descriptor becomes a StoredFormsetLegacyAdapter that shares this adapter's context, table
 * description, factory and array creator. Keys pass through unchanged in both directions, so a
 * FormsetId is the same inside and outside.
 */
using System;
using Sollavo.Core.Collections;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset.LegacyAtx
{
	class StoredFormsetItemProviderLegacyAdapter : ItemProviderAdapter<FormsetId, FormsetId, IFormsetDescriptor, IStoredFormset>
	{
		private readonly LegacyDbContext _dbContext;
		private readonly IMetdataKeysToLegacyColumnNames _tableDescription;
		private readonly Func<string, Sollavo.Runtime.Structure.Forms.Data.IFormsetData> _factory;
		private readonly Sollavo.Runtime.Calculation.Values.Services.IArrayCreator _arrayCreator;

		public StoredFormsetItemProviderLegacyAdapter(LegacyDbContext dbContext, IMetdataKeysToLegacyColumnNames tableDescription, Func<string, Sollavo.Runtime.Structure.Forms.Data.IFormsetData> factory, IItemProvider<FormsetId, IFormsetDescriptor> inner, Sollavo.Runtime.Calculation.Values.Services.IArrayCreator arrayCreator)
		 : base(inner)
		{
			_dbContext = dbContext;
			_tableDescription = tableDescription;
			_factory = factory;
			_arrayCreator = arrayCreator;
		}

		/// <summary>
		/// Each call builds a new adapter, which reads no data until its Load is called.
		/// </summary>
		protected override IStoredFormset WrapItem(IFormsetDescriptor innerItem)
		{
			return new StoredFormsetLegacyAdapter(innerItem, _dbContext, _tableDescription, _factory, _arrayCreator);
		}

		protected override FormsetId WrapKey(FormsetId innerKey)
		{
			return innerKey;
		}

		protected override FormsetId UnWrapKey(FormsetId outerKey)
		{
			return outerKey;
		}
	}
}
