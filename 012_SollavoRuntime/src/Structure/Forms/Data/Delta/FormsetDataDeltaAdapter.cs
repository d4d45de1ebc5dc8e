/*
 * Lets a formset delta be read through the IFormsetData interface, and applies a delta onto a real
 * formset. The adapter wraps the delta's form and metadata collections in
 * ItemProviderDeltaAdapter, which turns each child delta into a data view when it is requested.
 * Forms become FormDataDeltaAdapter<RawValue> instances whose parent is this adapter, and metadata
 * entries become MetadataValueDeltaAdapter. The applier walks formset, forms, sheets and cells. At
 * each level it calls ApplyDelta with the overload of Apply that handles the next level down.
 */
namespace Sollavo.Runtime.Structure.Forms.Data.Delta
{
	using System;
	using Sollavo.Core;
	using Sollavo.Core.Collections;
	using Sollavo.Core.Metadata;
	using Sollavo.Core.UniformId;
	using Sollavo.Core.UniformId.Implementation;
	using Sollavo.Core.Values;
	using Sollavo.Runtime.Structure.Forms.Common;
	using Sollavo.Runtime.Structure.Forms.StoredFormset;


	public class FormsetDataDeltaAdapter
		: NavigableBase<String>, IFormsetData, ISupportsKeyChange<String>
	{
		#region Constructors

		public FormsetDataDeltaAdapter(IFormsetDataDelta inner)
		{
			// The id starts empty; it changes only through the ISupportsKeyChange<String>
			// implementation below.
			this._id = String.Empty;
			this._inner = inner;

			// AdaptFormDelta is an instance method because each form adapter is given this formset
			// adapter as its parent; the metadata adapter needs no parent and is static.
			this._forms = new ItemProviderDeltaAdapter<FormKey, IFormData, IFormDataDelta>(this._inner.FormChanges, this.AdaptFormDelta);
			this._dataValues = new ItemProviderDeltaAdapter<MetadataKey, IMetadataValue, IIdentifiableValueDelta<MetadataKey, Variant>>(this._inner.MetadataChanges, AdaptDataValueDelta);
		}

		#endregion

		#region Structure

		private static IMetadataValue AdaptDataValueDelta(IIdentifiableValueDelta<MetadataKey, Variant> inner)
		{
			return new MetadataValueDeltaAdapter(inner);
		}

		private IFormData AdaptFormDelta(IFormDataDelta inner)
		{
			return new FormDataDeltaAdapter<RawValue>(this, inner);
		}

		#endregion

		#region Fields

		private readonly IFormsetDataDelta _inner;
		private readonly ItemProviderDeltaAdapter<FormKey, IFormData, IFormDataDelta> _forms;
		private readonly ItemProviderDeltaAdapter<MetadataKey, IMetadataValue, IIdentifiableValueDelta<MetadataKey, Variant>> _dataValues;

		#endregion

		#region IFormsetData implementation

		public IItemProvider<String, INamedCellData<IFormsetData, String>> Cells
		{
			get { throw new NotImplementedException(); }
		}

		public IItemProvider<FormKey, IFormData> Forms
		{
			get { return this._forms; }
		}

		public IItemProvider<Variant, IAttachment> Attachments
		{
			get { throw new System.NotSupportedException(); }
		}

		public bool Modified
		{
			get { throw new NotImplementedException(); }
		}

		public void SetModified()
		{
			throw new NotImplementedException();
		}

		public void ClearModified()
		{
			throw new NotImplementedException();
		}

		public IItemProvider<MetadataKey, IMetadataValue> MetadataValues
		{
			get { return this._dataValues; }
		}

		#endregion

		#region NavigableBase implementation

		public override INavigableByUniformId ParentNavigator
		{
			get { throw new NotImplementedException(); }
		}

		public override IHasUniformId GetChild(IUniformIdSegment segment)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Places this node on the formset axis of uniform ids.
		/// </summary>
		protected override UniformIdAxis GetUniformIdAxis()
		{
			return FormsetUniformIdAxis.Formset;
		}

		#endregion

		/// <summary>
		/// Implemented explicitly, so renaming works only when this object is used as
		/// ISupportsKeyChange&lt;String&gt;.
		/// </summary>
		void ISupportsKeyChange<String>.ChangeKey(String newKey)
		{
			this._id = newKey;
		}

		private String _id;

		public override String Id
		{
			get { return this._id; }
		}
	}


	public class FormsetDataDeltaApplier<TValueDelta>
		where TValueDelta : class
	{
		#region Constructors
		public FormsetDataDeltaApplier()
		{
			this._duplicator = new FormsetDataDuplicator();
		}
		#endregion

		#region Structure
		/// <summary>
		/// Formset metadata is applied first, then each form; each this.Apply argument is resolved
		/// by overload to the handler for that item type.
		/// </summary>
		public void Apply(IFormsetData formset, IFormsetDataDelta delta)
		{
			formset.MetadataValues.ApplyDelta(delta.MetadataChanges, this.Apply);
			// The type arguments are spelled out here, while the other ApplyDelta calls leave them
			// to inference.
			formset.Forms.ApplyDelta<FormKey, IFormData, IFormDataDelta>(delta.FormChanges, this.Apply);
		}

		private void Apply(IFormData form, IFormDataDelta delta)
		{
			// The master id is assigned inside the lambda given to ApplyTo on the optional, before
			// metadata, sheets and cells are applied.
			delta.FormMasterId.ApplyTo(n => form.MasterId = n);

			form.MetadataValues.ApplyDelta(delta.MetadataChanges, this.Apply);
			// Sheets and cells of a form are applied separately; a sheet's own cells are handled
			// again in the sheet overload.
			form.Sheets.ApplyDelta(delta.SheetChanges, this.Apply);
			form.Cells.ApplyDelta(delta.CellDataChanges, this.Apply);
		}

		private void Apply(ISheetData sheet, ISheetDataDelta delta)
		{
			sheet.MetadataValues.ApplyDelta(delta.MetadataChanges, this.Apply);
			sheet.Cells.ApplyDelta(delta.CellDataChanges, this.Apply);
		}

		private void Apply(INamedCellData cell, INamedCellDataDelta delta)
		{
			cell.MetadataValues.ApplyDelta(delta.MetadataChanges, this.Apply);
			// The entered value and the calculated value are two separate optionals, applied in
			// that order, each through its own lambda.
			delta.ValueSlot.EnteredValue.ApplyTo(v => cell.Value = v);
			delta.ValueSlot.CalculatedValue.ApplyTo(v => cell.CalculatedValue = v);
		}

		/// <summary>
		/// Lowest level of the walk: only the metadata value is copied from the delta.
		/// </summary>
		private void Apply(IMetadataValue dataValue, IIdentifiableValueDelta<MetadataKey, Variant> delta)
		{
			delta.Value.ApplyTo(v => dataValue.Value = v);
		}
		#endregion

		#region Fields
		private readonly FormsetDataDuplicator _duplicator;

		#endregion
	}
}
