// Stand-in for the desktop program's active calculation engine (see ActiveFormsetFactory): reads
// the values that the references of a formula of an in-memory active formset stand for.
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Structure.Forms;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Values.Proxy;

namespace ActiveFormsEngine
{
    /// <summary>
    /// Resolves references in the context of an element (the cell being calculated, or the element
    /// a stand-alone formula runs in):
    /// - a cell reference reads the cell at its position, on the sheet its id names, else on the
    ///   context's sheet; a range reference (or a name of one) reads each cell of its range, and
    ///   as one value is the invalid-reference error;
    /// - any other reference is resolved by its id; an id that gives a name follows the name's
    ///   reference; an id that gives nothing is taken as a name (its last segment's value), looked
    ///   up in the context sheet's names, then the form's, then among the data cells of the form
    ///   (or, as for a cell bound to a form's name, of its sheet) and of the formset;
    /// - a cell that is being calculated reads as its entered value when it is the context cell
    ///   itself, else as the invalid-reference error; a cell still to be calculated is calculated
    ///   first, and the context cell is noted as reading it.
    /// A missing cell or name reads as unset.
    /// </summary>
    internal class ActiveValueResolver : IReferenceValueResolver<CalcValue>
    {
        private readonly ActiveFormset _formset;
        private readonly INavigableByUniformId _context;
        private readonly ActiveMatrixCell _reader;

        internal ActiveValueResolver(ActiveFormset formset, INavigableByUniformId context, ActiveMatrixCell reader)
        {
            _formset = formset;
            _context = context;
            _reader = reader;
        }

        public bool TryResolveToValue(IReference reference, out CalcValue result)
        {
            if (Target(reference) is IMatrixRangeReference)
            {
                result = RuntimeValueProxy<CalcValue>.RuntimeErrorInvalidReference;
                return false;
            }
            IActiveMatrixCell cell;
            if (TryResolveCell(reference, out cell))
            {
                result = Read((ActiveMatrixCell)cell);
                return true;
            }
            result = DataValue(reference) ?? CalcValue.Unset;
            return true;
        }

        public bool TryResolveToEnumerable(IReference reference, out IEnumerable<CalcValue> result)
        {
            var range = Target(reference) as IMatrixRangeReference;
            if (range == null)
            {
                CalcValue value;
                var resolved = TryResolveToValue(reference, out value);
                result = resolved ? new[] { value } : null;
                return resolved;
            }
            var sheet = Sheet(range.ReferenceUniformId);
            result = range.Range.Cells.Select(pos =>
            {
                var cell = (ActiveMatrixCell)sheet?.SpreadsheetCells.GetItem(pos);
                return cell == null ? CalcValue.Unset : Read(cell);
            }).ToList();
            return true;
        }

        private CalcValue Read(ActiveMatrixCell cell)
        {
            if (cell == _reader)
                return cell.EnteredValue;
            if (cell.Calculating)
                return RuntimeValueProxy<CalcValue>.RuntimeErrorInvalidReference;
            _formset.Calculate(cell);
            if (_reader != null)
                _formset.AddDependency(cell, _reader);
            return cell.Value;
        }

        internal bool TryResolveCell(IReference reference, out IActiveMatrixCell cell)
        {
            var cellReference = Target(reference) as IMatrixCellReference;
            cell = cellReference == null ? null : Sheet(cellReference.ReferenceUniformId)?.SpreadsheetCells.GetItem(cellReference.Position);
            return cell != null;
        }

        /// <summary>
        /// Follows names (and references that name nothing in the formset, taken as names) to the
        /// cell or range reference they stand for; null when there is none.
        /// </summary>
        private IReference Target(IReference reference)
        {
            for (var depth = 0; reference != null && depth < 32; depth++)
            {
                if (reference is IMatrixCellReference || reference is IMatrixRangeReference)
                    return reference;
                var resolved = _context.ResolveId(reference.ReferenceUniformId);
                var cell = resolved as IActiveMatrixCell;
                if (cell != null)
                    return _formset.ReferenceCreator.CreateMatrixCellReference(cell.Parent.UniformId, cell.UniformId, true, true);
                var name = (resolved as INamedReference) ?? Name(reference.ReferenceUniformId.Segment.Value as string);
                reference = name?.IndirectReference;
            }
            return null;
        }

        private INamedReference Name(string name)
        {
            if (name == null)
                return null;
            var sheet = ContextSheet();
            var form = sheet?.Parent ?? _context.GetParentNavigator(FormsetUniformIdAxis.FormInstance) as IActiveForm;
            return (INamedReference)sheet?.NamedReferences.GetItem(name) ?? form?.NamedReferences.GetItem(name);
        }

        private CalcValue DataValue(IReference reference)
        {
            var name = reference.ReferenceUniformId.Segment.Value as string;
            if (name == null)
                return null;
            var sheet = ContextSheet();
            var form = (ActiveForm)(sheet?.Parent ?? _context.GetParentNavigator(FormsetUniformIdAxis.FormInstance) as IActiveForm);
            var cell = form?.Data.Cells.GetItem(name) ?? (INamedCellData)sheet?.Data.Cells.GetItem(name) ?? _formset.Data.Cells.GetItem(name);
            return cell?.Value;
        }

        private IActiveSheet ContextSheet()
        {
            return _context.GetParentNavigator(FormsetUniformIdAxis.Sheet) as IActiveSheet;
        }

        /// <summary>
        /// The sheet an id names (its form, else the context's form, and its sheet), else the
        /// context's sheet.
        /// </summary>
        private IActiveSheet Sheet(IUniformId id)
        {
            var sheetName = id.GetSheetName();
            if (sheetName == null)
                return ContextSheet();
            var key = id.GetFormKey();
            var form = key == FormKey.Null
                ? ContextSheet()?.Parent ?? _context.GetParentNavigator(FormsetUniformIdAxis.FormInstance) as IActiveForm
                : _formset.Forms.GetItem(key);
            return form?.Sheets.GetItem(sheetName);
        }
    }
}
