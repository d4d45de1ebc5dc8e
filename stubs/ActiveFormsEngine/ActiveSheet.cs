// Stand-in for the desktop program's active calculation engine (see ActiveFormsetFactory): a sheet
// of an in-memory active formset.
using System;
using System.Collections.Generic;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data;
using Sollavo.Runtime.Structure.Forms.Static;
using IMetadataValue = Sollavo.Core.Metadata.IMetadataValue<Sollavo.Core.Values.Variant>;
using MetadataKey = Sollavo.Core.Metadata.MetadataTypeDescriptor;

namespace ActiveFormsEngine
{
    /// <summary>
    /// A sheet over its data sheet and its static calc sheet; a cell made at a position takes the
    /// static cell there (made if missing) for its formula and data binding.
    /// </summary>
    public class ActiveSheet : NavigableChildBase<IActiveForm, FormKey, string>, IActiveSheet
    {
        private readonly Dictionary<int, int> _rowUniqueIds = new Dictionary<int, int>();

        internal ActiveSheet(ActiveForm form, ISheetData data, IStaticCalcSheet calcs, int index)
            : base(form)
        {
            Name = data.Name;
            Data = data;
            Calcs = calcs;
            Index = index;
            SpreadsheetCells = new MatrixWithSetItem<IActiveMatrixCell>(65536, 65536, CreateCell, GenericExtensionsOfT.NotNullPredicate);
            NamedReferences = new DictionaryItemProvider<string, ISheetNamedReference>(StringComparer.OrdinalIgnoreCase,
                name => new ActiveNamedReference<IActiveSheet, string>(this, name, FormsetUniformIdAxis.LocalName));
        }

        public string Name { get; internal set; }

        public override string Id => Name;

        protected override UniformIdAxis GetUniformIdAxis() => FormsetUniformIdAxis.Sheet;

        public IActiveFormset Formset => Parent.Formset;

        public int Index { get; }

        public ISheetData Data { get; }

        public IStaticCalcSheet Calcs { get; }

        public IItemProvider<MetadataKey, IMetadataValue> MetadataValues => Data.MetadataValues;

        public IMatrix<IActiveMatrixCell> SpreadsheetCells { get; }

        public IItemProvider<string, ISheetNamedReference> NamedReferences { get; }

        public IObservable<IActiveMatrixCell> CellCreated => throw new NotSupportedException("The engine stand-in does not announce the cells it makes.");

        private IActiveMatrixCell CreateCell(MatrixPos position)
        {
            return new ActiveMatrixCell(this, position, Calcs.SpreadsheetCells.GetOrCreateItem(position));
        }

        public IObservable<IActiveMatrixCell> ObserveMatrixCellValues(IEnumerable<MatrixRange> ranges)
        {
            throw new NotSupportedException("The engine stand-in does not watch ranges of cells.");
        }

        /// <summary>
        /// Rows get unique ids in the order they are first asked for, from 1.
        /// </summary>
        public int FindOrCreateRowUniqueId(int rowNum)
        {
            int id;
            if (!_rowUniqueIds.TryGetValue(rowNum, out id))
                _rowUniqueIds.Add(rowNum, id = _rowUniqueIds.Count + 1);
            return id;
        }

        public override IHasUniformId GetChild(IUniformIdSegment segment)
        {
            if (segment.Axis.AxisId == FormsetUniformIdAxis.MatrixCell.AxisId)
                return SpreadsheetCells.GetItem(segment.GetValue<MatrixPos>());
            if (segment.Axis.AxisId == FormsetUniformIdAxis.LocalName.AxisId)
                return NamedReferences.GetItem(segment.GetValue<string>());
            return null;
        }
    }
}
