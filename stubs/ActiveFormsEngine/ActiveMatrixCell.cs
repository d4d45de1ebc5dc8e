// Stand-in for the desktop program's active calculation engine (see ActiveFormsetFactory): a cell
// of an in-memory active formset.
using System;
using Sollavo.Core.Collections;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Core.UniformId.Implementation;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Calculation.Formulas.Active;
using Sollavo.Runtime.Structure.Forms;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Static;
using IMetadataValue = Sollavo.Core.Metadata.IMetadataValue<Sollavo.Core.Values.Variant>;
using MetadataKey = Sollavo.Core.Metadata.MetadataTypeDescriptor;

namespace ActiveFormsEngine
{
    /// <summary>
    /// A cell: its entered value is kept in the data cell its static cell's DataBindingName names
    /// (a NamedCell under the current formset, form or sheet; made when first entered), or in the
    /// cell itself when it is not bound. Its formula is the static cell's primary formula until one
    /// is set on its formula slot. Value is the entered value, else the calculated one, else empty.
    /// </summary>
    public class ActiveMatrixCell : NavigableChildBase<IActiveSheet, string, MatrixPos>, IActiveMatrixCell
    {
        private readonly ActiveFormset _formset;
        private INamedCellData _data;
        private CalcValue _entered = CalcValue.Unset;
        private readonly IItemProvider<MetadataKey, IMetadataValue> _metadata = new LazyItemProvider<MetadataKey, IMetadataValue, Sollavo.Core.Metadata.MetadataItemProviderTraits>();

        internal ActiveMatrixCell(ActiveSheet sheet, MatrixPos position, IStaticCalcCell calcCell)
            : base(sheet)
        {
            _formset = (ActiveFormset)sheet.Formset;
            Position = position;
            CalcCell = calcCell;
            FormulaSlot = new ActiveFormulaSlot(_formset, this, calcCell.PrimaryFormula.Formula);
            CalculatedValue = CalcValue.Unset;
            UpdateDataBinding();
        }

        public MatrixPos Position { get; }

        public override MatrixPos Id => Position;

        protected override UniformIdAxis GetUniformIdAxis() => FormsetUniformIdAxis.MatrixCell;

        public IActiveFormset Formset => _formset;

        public IStaticCalcCell CalcCell { get; }

        public IStaticFormulaSlot StaticFormulaSlot => CalcCell.PrimaryFormula;

        public IActiveFormulaSlot FormulaSlot { get; }

        internal bool Dirty { get; set; }

        internal bool Calculating { get; set; }

        public IItemProvider<MetadataKey, IMetadataValue> MetadataValues => _data != null ? _data.MetadataValues : _metadata;

        public IItemProvider<string, IIdentifiableCalculatedValueSlot<string>> CalculatedValueSlots
            => throw new NotSupportedException("The engine stand-in keeps no secondary value slots.");

        public CalcValue EnteredValue => _data != null ? _data.EnteredValue : _entered;

        public CalcValue CalculatedValue { get; set; }

        /// <summary>
        /// Setting it enters the value (Unset takes the entry away), and recalculates the cells
        /// that read this one.
        /// </summary>
        public CalcValue Value
        {
            get
            {
                var entered = EnteredValue;
                if (entered.IsSet)
                    return entered;
                return CalculatedValue.IsSet ? CalculatedValue : CalcValue.Empty;
            }
            set
            {
                var oldValue = Value;
                var name = BindingName();
                if (_data == null && name != null && value.IsSet)
                    _data = BindingScope(name.Item1, name.Item2, true);
                if (_data != null)
                    _data.Value = value;
                else
                    _entered = value;
                _formset.CellChanged(this, oldValue);
            }
        }

        public void UserEnterValue(IActiveFormset formset, CalcValue value)
        {
            Value = value;
        }

        /// <summary>
        /// Binds the cell to the data cell its static cell names (if there is one yet), and gives
        /// the name to this cell in the form's names (or the sheet's, for a name within a sheet).
        /// </summary>
        public void UpdateDataBinding()
        {
            var name = BindingName();
            _data = name == null ? null : BindingScope(name.Item1, name.Item2, false);
            if (name == null)
                return;
            var target = _formset.ReferenceCreator.CreateMatrixCellReference(Parent.UniformId, UniformId, true, true);
            if (name.Item1 == FormsetUniformIdAxis.CurrentSheet.AxisId)
                Parent.NamedReferences.GetItem(name.Item2, true).SetIndirectReference(target);
            else if (name.Item1 == FormsetUniformIdAxis.CurrentForm.AxisId)
                Parent.Parent.NamedReferences.GetItem(name.Item2, true).SetIndirectReference(target);
        }

        /// <summary>
        /// The scope (the axis of the current sheet, form or formset above it) and the name of the
        /// data binding name; null when the cell is not bound.
        /// </summary>
        private Tuple<int, string> BindingName()
        {
            var id = CalcCell.DataBindingName;
            var name = id?.Segment.Value as string;
            if (name == null)
                return null;
            for (var scope = id.Parent; scope != null; scope = scope.Parent)
            {
                var axis = scope.Segment.Axis.AxisId;
                if (axis == FormsetUniformIdAxis.CurrentSheet.AxisId || axis == FormsetUniformIdAxis.CurrentForm.AxisId)
                    return Tuple.Create(axis, name);
            }
            return Tuple.Create(FormsetUniformIdAxis.CurrentFormset.AxisId, name);
        }

        private INamedCellData BindingScope(int axis, string name, bool create)
        {
            if (axis == FormsetUniformIdAxis.CurrentSheet.AxisId)
                return Parent.Data.Cells.GetItem(name, create);
            if (axis == FormsetUniformIdAxis.CurrentForm.AxisId)
            {
                // A form's name is kept in the form's cells; an existing one may be kept in the
                // cell's sheet.
                INamedCellData cell = ((ActiveForm)Parent.Parent).Data.Cells.GetItem(name, create);
                return cell ?? Parent.Data.Cells.GetItem(name);
            }
            return _formset.Data.Cells.GetItem(name, create);
        }

        public string UnparseFormula()
        {
            return _formset.Unparse(this, FormulaSlot.Formula);
        }
    }
}
