/*
 * Holds the data for one form instance inside a formset's data, keyed by a FormKey that can be
 * replaced through ISupportsKeyChange. Sheets and named cells are kept in case-insensitive
 * dictionaries that build entries on demand through the factory methods here. GetChild routes
 * uniform-id lookups to one of these by axis. The modified flag is not stored here; it is read and
 * written on the parent formset.
 */
using System;
using Sollavo.Core.Collections;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.Structure.Forms.Data.Standard
{
    public class FormData : NavigableChildBaseWithMetadata<IFormsetData, string, FormKey>, IFormData, ISupportsKeyChange<FormKey>
    {
        private readonly IItemProvider<string, INamedCellData<IFormData, FormKey>> _namedCells;
        private readonly IItemProvider<string, ISheetData> _sheets;
        private FormMasterId _formMasterId;
        private FormKey _id;

        public FormData(IFormsetData parent, FormKey key)
            : base(parent)
        {
            // The master id starts as the default. Its setter stores FormMasterId.Create(value),
            // not the value passed in.
            _formMasterId = FormMasterId.CreateDefault();
            _id = key;
            // The providers receive CreateSheet and CreateCell as factories. Keys ignore case, so
            // "Sheet1" and "SHEET1" reach the same sheet.
            _sheets = new DictionaryItemProvider2<string, ISheetData>(StringComparer.OrdinalIgnoreCase, CreateSheet);
            _namedCells = new DictionaryItemProvider2<string, INamedCellData<IFormData, FormKey>>(StringComparer.OrdinalIgnoreCase, CreateCell);
        }

        public string Name
        {
            get { return Id.Name; }
        }

        public int InstanceId
        {
            get { return Id.InstanceId; }
        }

        public FormMasterId MasterId
        {
            get
            {
                return _formMasterId;
            }
            set
            {
                _formMasterId = FormMasterId.Create(value);
            }
        }

        public IItemProvider<string, INamedCellData<IFormData, FormKey>> Cells
        {
            get { return _namedCells; }
        }

        public IItemProvider<string, ISheetData> Sheets
        {
            get { return _sheets; }
        }

        public override IHasUniformId GetChild(IUniformIdSegment segment)
        {
            // The Sheet axis goes to the sheets and the GlobalName axis goes to the named cells.
            // Any other axis throws ArgumentOutOfRangeException.
            switch ((FormsetDomainAxes)segment.Axis.AxisId)
            {
                case FormsetDomainAxes.Sheet:
                    return _sheets.GetChild(segment);
                case FormsetDomainAxes.GlobalName:
                    return _namedCells.GetChild(segment);
                default:
                    throw new ArgumentOutOfRangeException("segment", "Invalid Axis");
            }
        }

        public override FormKey Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Name and InstanceId are read through Id, so both follow the new key at once.
        /// </summary>
        void ISupportsKeyChange<FormKey>.ChangeKey(FormKey newKey)
        {
            _id = newKey;
        }

        private INamedCellData<IFormData, FormKey> CreateCell(string key)
        {
            return new NamedCellData<IFormData, FormKey>(this, key);
        }

        private SheetData CreateSheet(string name)
        {
            return new SheetData(this, name);
        }

        protected override UniformIdAxis GetUniformIdAxis()
        {
            return FormsetUniformIdAxis.FormInstance;
        }

        /// <summary>
        /// All forms of one formset share the parent's flag, so clearing it through any form clears
        /// it for the whole formset.
        /// </summary>
        public bool Modified
        {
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
