/*
 * Presents a form delta record as an IFormData child of a formset. The constructor wraps the
 * record's metadata, sheet and named cell change collections in adapter collections, once each.
 * Sheets and cells are adapted with this object as their parent, so they report and set the
 * modified flag through it, and it forwards Modified, SetModified and ClearModified to the
 * formset. Identity comes from the inner record's FormKey, whose name and instance id are exposed
 * separately. Renames go back to the inner record through SetFormKey.
 */
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data;
using Sollavo.Runtime.Structure.Forms.Data.Standard;
using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.Structure.Forms.Data.Delta
{
    public class FormDataDeltaAdapter<TValue> :
        NavigableChildBase<IFormsetData, string, FormKey>,
        IFormData where TValue : class
    {
        private readonly IFormDataDelta _inner;
        private readonly ItemProviderDeltaAdapter<MetadataKey, IMetadataValue, IIdentifiableValueDelta<MetadataKey, Variant>> _dataValues;
        private readonly ItemProviderDeltaAdapter<string, ISheetData, ISheetDataDelta> _sheets;
        private readonly ItemProviderDeltaAdapter<string, INamedCellData<IFormData, FormKey>, INamedCellDataDelta> _cells;
        
        public FormDataDeltaAdapter(IFormsetData parent, IFormDataDelta inner)
            : base(parent)
        {
            _inner = inner;
            _dataValues = new ItemProviderDeltaAdapter<MetadataKey, IMetadataValue, IIdentifiableValueDelta<MetadataKey, Variant>>(_inner.MetadataChanges, AdaptDataValueDelta);
            _sheets = new ItemProviderDeltaAdapter<string, ISheetData, ISheetDataDelta>(_inner.SheetChanges, AdaptSheetDelta);
            // Cells and sheets adapted here get this instance as parent, which is why those adapt
            // methods are instance methods while the metadata one is static.
            _cells = new ItemProviderDeltaAdapter<string, INamedCellData<IFormData, FormKey>, INamedCellDataDelta>(_inner.CellDataChanges, AdaptCellDataDelta);
        }

        private INamedCellData<IFormData, FormKey> AdaptCellDataDelta(INamedCellDataDelta inner)
        {
            return new CellDataDeltaAdapter<TValue, IFormData, FormKey>(this, inner);
        }

        private ISheetData AdaptSheetDelta(ISheetDataDelta inner)
        {
            return new SheetDataDeltaAdapter<TValue>(this, inner);
        }

        private static IMetadataValue AdaptDataValueDelta(IIdentifiableValueDelta<MetadataKey, Variant> inner)
        {
            return new MetadataValueDeltaAdapter(inner);
        }

        public string Name
        {
            get { return _inner.Id.Name; }
        }

        public int InstanceId
        {
            get { return _inner.Id.InstanceId; }
        }

        public FormMasterId MasterId
        {
            get
            {
                // An unset master id on the record reads as FormMasterId.Default rather than
                // failing.
                return !_inner.FormMasterId.HasValue
                    ? FormMasterId.Default
                    : _inner.FormMasterId.Value;
            }
            set
            {
                // The incoming id is passed through FormMasterId.Create and stored as a present
                // Optional, so after any set the getter no longer falls back to the default.
                var masterId = FormMasterId.Create(value);
                _inner.FormMasterId = Optional.Create(masterId);
            }
        }

        public IItemProvider<MetadataKey, IMetadataValue> MetadataValues
        {
            get { return _dataValues; }
        }

        public IItemProvider<string, INamedCellData<IFormData, FormKey>> Cells
        {
            get { return _cells; }
        }

        public IItemProvider<string, ISheetData> Sheets
        {
            get { return _sheets; }
        }

        protected override UniformIdAxis GetUniformIdAxis()
        {
            return FormsetUniformIdAxis.FormInstance;
        }

        void ISupportsKeyChange<FormKey>.ChangeKey(FormKey newKey)
        {
            _inner.SetFormKey(newKey);
        }

        public override FormKey Id
        {
            get { return _inner.Id; }
        }

        public bool Modified
        {
            // No flag is kept here; the formset parent holds the single modified state for this
            // form.
            get { return Parent.Modified; }
        }

        public void SetModified()
        {
            Parent.SetModified();
        }

        public void ClearModified()
        {
            Parent.ClearModified();
        }
    }
}
