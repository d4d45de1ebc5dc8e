/*
 * Holds one sheet in the standard data model as a child of a form, with its own name, metadata
 * from the base class, and a named cell collection whose factory is CreateCell. Uniform id
 * navigation below the sheet is routed only along the local name axis into that cell collection.
 * Modified-flag calls are forwarded to the parent form.
 */
using System;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.Data.Standard
{
    using Sollavo.Core;
    using Sollavo.Core.Collections;
    using Sollavo.Core.Metadata;
    using Sollavo.Core.UniformId;
    using Sollavo.Core.UniformId.Implementation;
    using Sollavo.Runtime.Calculation.Values;
    using Sollavo.Runtime.Structure.Forms.Common;
    using Sollavo.Runtime.Structure.Forms.Masters;

    internal class SheetData :
        NavigableChildBaseWithMetadata<IFormData, FormKey, string>,
        ISheetData
    {
        private readonly IItemProvider<string, INamedCellData<ISheetData, string>> _namedCells;
        private string _id;

        public SheetData(IFormData form, string name)
            : base(form)
        {
            _id = name;
            // Cell names compare ordinally ignoring case, so "Total" and "TOTAL" reach the same
            // cell.
            _namedCells = new DictionaryItemProvider2
                <string, INamedCellData<ISheetData, string>>(StringComparer.OrdinalIgnoreCase, CreateCell);
        }

        public string Name => Id;

        public IItemProvider<string, INamedCellData<ISheetData, string>> Cells => _namedCells;

        private NamedCellData<ISheetData, string> CreateCell(string key)
        {
            // Each new cell gets this sheet as parent, so its value writes flag the form through
            // this sheet.
            return new NamedCellData<ISheetData, string>(this, key);
        }

        public override IHasUniformId GetChild(IUniformIdSegment segment)
        {
            // The axis id is narrowed to ushort and cast to the domain axis enum; any axis other
            // than LocalName throws ArgumentOutOfRangeException.
            var axis = (FormsetDomainAxes)(ushort)segment.Axis.AxisId;
            switch (axis)
            {
                case FormsetDomainAxes.LocalName:
                    return _namedCells.GetChild(segment);

                default:
                    throw new ArgumentOutOfRangeException("segment", "Invalid Axis");
            }
        }

        protected override UniformIdAxis GetUniformIdAxis()
        {
            return FormsetUniformIdAxis.Sheet;
        }

        void ISupportsKeyChange<string>.ChangeKey(string newKey)
        {
            _id = newKey;
        }

        public override string Id
        {
            get { return _id; }
        }

        public bool Modified => Parent.Modified; 
        public void SetModified() => Parent.SetModified(); 
        public void ClearModified() => Parent.ClearModified(); 
    }
}
