/*
 * Records pending changes to one form and to a whole formset. Each delta keeps its changes in
 * ItemProviderDelta collections keyed by sheet name, metadata key, cell name or form key. Every
 * collection gets two static callbacks: one that creates the matching child delta for a new key,
 * and one that renames an existing child when its key changes. FormsetDataDelta creates
 * FormDataDelta<TValue> children, which in turn create SheetDataDelta<TValue> and
 * CellDataDelta<TValue>, so one TValue is used at every level. FormDataDelta also holds an
 * optional master id that stays Empty until a caller assigns it.
 */
namespace Sollavo.Runtime.Structure.Forms.Data.Delta
{
	using System;

	using Sollavo.Core;
	using Sollavo.Core.Collections;
	using Sollavo.Core.Metadata;
	using Sollavo.Core.Values;
	using Sollavo.Runtime.Structure.Forms.Common;
	using Sollavo.Runtime.Structure.Forms.Masters;


	public class FormDataDelta<TValue>
		: IFormDataDelta
	{
		#region Constructors

		public FormDataDelta(FormKey key)
		{
			this.Id = key;
		}

		#endregion

		#region Structure

		/// <summary>
		/// Rename callback for cell deltas; it forwards the new key to SetName.
		/// </summary>
		private static void ChangeCellDataDeltaKey(INamedCellDataDelta delta, String newKey)
		{
			delta.SetName(newKey);
		}

		private static INamedCellDataDelta CreateCellDataDelta(String key)
		{
			return new CellDataDelta<TValue>(key);
		}

		/// <summary>
		/// Metadata value deltas are not generic in TValue: they always use MetadataKey keys and
		/// Variant values.
		/// </summary>
		private static IIdentifiableValueDelta<MetadataKey, Variant> CreateNamedValueDelta(MetadataKey key)
		{
			return new IdentifiableValueDelta<MetadataKey, Variant>(key);
		}

		private static void ChangeNamedValueDeltaKey(IIdentifiableValueDelta<MetadataKey, Variant> delta, MetadataKey newKey)
		{
			delta.ChangeKey(newKey);
		}

		private static ISheetDataDelta CreateSheetDataDelta(String key)
		{
			return new SheetDataDelta<TValue>(key);
		}

		private static void ChangeSheetDataDeltaKey(ISheetDataDelta delta, String newKey)
		{
			delta.SetSheetName(newKey);
		}

		#endregion

		#region Fields

		/// <summary>
		/// Each collection is built from a factory and a rename callback, both static methods of
		/// this class, so the field initializers need no instance.
		/// </summary>
		private readonly ItemProviderDelta<String, ISheetDataDelta> _sheetChanges = new ItemProviderDelta<String, ISheetDataDelta>(CreateSheetDataDelta, ChangeSheetDataDeltaKey);
		private readonly ItemProviderDelta<MetadataKey, IIdentifiableValueDelta<MetadataKey, Variant>> _dataValueChanges = new ItemProviderDelta<MetadataKey, IIdentifiableValueDelta<MetadataKey, Variant>>(CreateNamedValueDelta, ChangeNamedValueDeltaKey);
		private readonly ItemProviderDelta<String, INamedCellDataDelta> _cellDataChanges = new ItemProviderDelta<String, INamedCellDataDelta>(CreateCellDataDelta, ChangeCellDataDeltaKey);

		/// <summary>
		/// Empty means this delta records no change to the form's master id.
		/// </summary>
		private IOptional<FormMasterId> _formMasterId = Optional<FormMasterId>.Empty;

		#endregion

		#region IFormDataDelta implementation

		public IOptional<FormMasterId> FormMasterId
		{
			get { return this._formMasterId; }
			set { this._formMasterId = value; }
		}

		public IItemProviderDelta<String, ISheetDataDelta> SheetChanges
		{
			get { return this._sheetChanges; }
		}

		public IItemProviderDelta<MetadataKey, IIdentifiableValueDelta<MetadataKey, Variant>> MetadataChanges
		{
			get { return this._dataValueChanges; }
		}

		public IItemProviderDelta<String, INamedCellDataDelta> CellDataChanges
		{
			get { return this._cellDataChanges; }
		}

		#endregion

		#region IIdentifiable<FormKey> implementation

		/// <summary>
		/// Id can be set directly or through SetFormKey, which is what FormsetDataDelta's rename
		/// callback calls when a form key changes.
		/// </summary>
		public FormKey Id
		{
			get;
			set;
		}

		public void SetFormKey(FormKey key)
		{
			this.Id = key;
		}

		#endregion
	}


	/// <summary>
	/// Top-level delta: it holds per-form deltas keyed by FormKey plus formset-level metadata
	/// changes, and needs no constructor arguments.
	/// </summary>
	public class FormsetDataDelta<TValue> : IFormsetDataDelta
	{
		#region Constructors

		public FormsetDataDelta()
		{
		}

		#endregion

		#region Structure

		/// <summary>
		/// Factory handed to the form collection; new forms get FormDataDelta&lt;TValue&gt; with
		/// the same TValue as this formset delta.
		/// </summary>
		private static IFormDataDelta CreateFormDataDelta(FormKey key)
		{
			return new FormDataDelta<TValue>(key);
		}

		/// <summary>
		/// Rename callback for forms, going through IFormDataDelta.SetFormKey.
		/// </summary>
		private static void ChangeFormDataDeltaKey(IFormDataDelta delta, FormKey newKey)
		{
			delta.SetFormKey(newKey);
		}

		private static IIdentifiableValueDelta<MetadataKey, Variant> CreateNamedValueDelta(MetadataKey key)
		{
			return new IdentifiableValueDelta<MetadataKey, Variant>(key);
		}

		private static void ChangeNamedValueDeltaKey(IIdentifiableValueDelta<MetadataKey, Variant> delta, MetadataKey newKey)
		{
			delta.ChangeKey(newKey);
		}

		#endregion

		#region IFormsetDataDelta implementation

		public IItemProviderDelta<FormKey, IFormDataDelta> FormChanges
		{
			get { return this._formChanges; }
		}

		public IItemProviderDelta<MetadataKey, IIdentifiableValueDelta<MetadataKey, Variant>> MetadataChanges
		{
			get { return this._dataValueChanges; }
		}

		#endregion

		#region Fields

		private readonly ItemProviderDelta<FormKey, IFormDataDelta> _formChanges = new ItemProviderDelta<FormKey, IFormDataDelta>(CreateFormDataDelta, ChangeFormDataDeltaKey);
		private readonly ItemProviderDelta<MetadataKey, IIdentifiableValueDelta<MetadataKey, Variant>> _dataValueChanges = new ItemProviderDelta<MetadataKey, IIdentifiableValueDelta<MetadataKey, Variant>>(CreateNamedValueDelta, ChangeNamedValueDeltaKey);

		#endregion
	}
}
