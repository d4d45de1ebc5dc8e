/*
 * Presents a sheet delta record as an ISheetData child of a form. The constructor wraps the
 * metadata and named cell change collections in adapter collections, once each. Named cells are
 * adapted with this sheet as their parent, and modified-flag calls are forwarded to the parent
 * form, so a cell write inside a sheet reaches whatever state the form keeps. Id and Name both
 * read the inner record's id, and renames go back through SetSheetName.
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
    internal class SheetDataDeltaAdapter<TValue> :
        NavigableChildBase<IFormData, FormKey, string>,
        ISheetData
        where TValue : class
    {

        private readonly ISheetDataDelta _inner;
        private readonly ItemProviderDeltaAdapter<MetadataKey, IMetadataValue, IIdentifiableValueDelta<MetadataKey, Variant>> _dataValues;
        private readonly ItemProviderDeltaAdapter<string, INamedCellData<ISheetData, string>, INamedCellDataDelta> _cells;

        public SheetDataDeltaAdapter(IFormData parent, ISheetDataDelta inner)
            : base(parent)
        {
            _inner = inner;
            _dataValues = new ItemProviderDeltaAdapter<MetadataKey, IMetadataValue, IIdentifiableValueDelta<MetadataKey, Variant>>(_inner.MetadataChanges, AdaptDataValueDelta);
            _cells = new ItemProviderDeltaAdapter<string, INamedCellData<ISheetData, string>, INamedCellDataDelta>(_inner.CellDataChanges, AdaptCellDataDelta);
        }

        private INamedCellData<ISheetData, string> AdaptCellDataDelta(INamedCellDataDelta inner)
        {
            // Passing this as parent makes the cell's navigation and modified flag run through
            // this sheet.
            return new CellDataDeltaAdapter<TValue, ISheetData, string>(this, inner);
        }

        private static IMetadataValue AdaptDataValueDelta(IIdentifiableValueDelta<MetadataKey, Variant> inner)
        {
            return new MetadataValueDeltaAdapter(inner);
        }

        protected override UniformIdAxis GetUniformIdAxis()
        {
            return FormsetUniformIdAxis.Sheet;
        }

        void ISupportsKeyChange<string>.ChangeKey(string newKey)
        {
            // Since Id and Name read the inner record, both reflect the new name right after this
            // call.
            _inner.SetSheetName(newKey);
        }
        
        public override string Id
        {
            get { return _inner.Id; }
        }

        public string Name
        {
            get { return _inner.Id; }
        }

        public IItemProvider<string, INamedCellData<ISheetData, string>> Cells
        {
            get { return _cells; }
        }

        public IItemProvider<MetadataKey, IMetadataValue> MetadataValues
        {
            get { return _dataValues; }
        }

        public bool Modified
        {
            // The sheet keeps no flag of its own; the form parent decides the value.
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
