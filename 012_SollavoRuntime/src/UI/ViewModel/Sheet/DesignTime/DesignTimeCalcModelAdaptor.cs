/*
 * Adapts an ISheet to ICalcModelAdaptor. A cell id is looked up first in the sheet, then
 * formset-wide through its non-relative form (following an indirect reference if there is one). If
 * neither finds a cell, a trampoline cell is returned whose real cell is created in the sheet's
 * SpreadsheetCells when the trampoline's factory runs. The formset's Recalculated event is
 * republished through an Rx subject. Several paths cast the sheet to SheetAdapter, so they work
 * only for that sheet type.
 */
using System;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using Sollavo.Core;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Calculation.Reference;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Calculation.Values.Tables;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.DesignTime
{
    public class DesignTimeCalcModelAdaptor : ICalcModelAdaptor
    {
        private readonly ISheet _sheet;

        public DesignTimeCalcModelAdaptor(ISheet sheet)
        {
            _sheet = sheet;
            // From this point every formset Recalculated event reaches subscribers of Recalculated
            // through FormsetRecalculated.
            _sheet.Form.Formset.Recalculated += FormsetRecalculated;
        }
        
        public IUniformId ResolveBackingCell(IUniformId cellId, out ICellBase cell)
        {
            return ResolveBackingCell(_sheet, cellId, out cell);
        }
        
        public IUniformId CreateBackingCell(IUniformId cellId, out ICellBase cell)
        {
            // A direct cast, which throws InvalidCastException when the sheet is not a
            // SheetAdapter.
            SheetAdapter adapted = (SheetAdapter)_sheet;
            // Ensures that a cell item exists at the id's position before sheet.Cell looks it up.
            // The was-created flag is discarded.
            adapted.Inner.SpreadsheetCells.GetOrCreateItem(cellId.GetCellPosition(), out bool _);
            cell = _sheet.Cell(cellId);
            return cell.UniformId;
        }

        /// <summary>
        /// Gives the cell itself for record 0 or for a non-table value. Otherwise record is a
        /// 1-based row of the table's first column: with NumRows 2, records 1 and 2 return
        /// GetElement(r, 1), and record 3 returns null while still reporting a sub-cell element.
        /// </summary>
        public IRuntimeElement ResolveEffectiveElement(IUniformId cellId, int record, out bool isSubCellElement)
        {
            if (ResolveBackingCell(cellId, out ICellBase cell) == null)
            {
                isSubCellElement = false;
                return null;
            }

            if (record > 0 && cell.Value.IsTable)
            {
                ITable table = cell.Value.AsTable;
                if (record > table.NumRows)
                {
                    isSubCellElement = true;
                    return null;
                }

                isSubCellElement = true;
                return table.GetElement(record, 1);
            }

            isSubCellElement = false;
            return cell;
        }

        public IRuntimeElement ResolveEffectiveElement(IRuntimeElement element)
        {
            return CalcModelAdapterHelper.ResolveEffectiveElementDefaultImpl(this, element);
        }

        public IUniformId ResolveActiveModelCell(IUniformId cellId, out IActiveMatrixCell cell)
        {
            cell = null;
            if (cellId != null)
            {
                IHasUniformId cellFromCellId = _sheet.ResolveId(cellId);
                // Only CellAdapter results have an active-model cell, so for any other result the
                // method returns null.
                if (cellFromCellId is CellAdapter adapted)
                {
                    cell = adapted.ActiveCell;
                }
            }

            return cell?.UniformId;
        }

        public IUniformId ResolveActiveModelCellId(IReference reference, bool resolveMatrixRangeToFirstCell)
        {
            // Returns null when the reference cannot be resolved. The range flag is passed through
            // unchanged.
            if (_sheet.Form.Formset.ReferenceResolver.TryResolveToCellUniformId(
                reference, out IUniformId cellId, resolveMatrixRangeToFirstCell))
            {
                return cellId;
            }

            return null;
        }

        public FormattedValue GetCellValueAsText(ValueFormat format, IValueFormattingServices formattingServices, IRuntimeElement element)
        {
            // A null element gives FormattedValue.Empty without calling the formatting services.
            if (element == null)
            {
                return FormattedValue.Empty;
            }

            return formattingServices.FormatCellValue(format, element);
        }

        public string GetFormName(IUniformId id)
        {
            // Uses the form of the non-relative id when there is one, and falls back to the form
            // key of the id as given.
            IUniformId relativeId = ResolveRelativeId(id);
            if (relativeId != null)
            {
                FormKey relativeIdFormKey = relativeId.GetFormKey();
                return relativeIdFormKey.Name;
            }

            return id.GetFormKey().Name;
        }

        public ICellObservable<ICellBase> CreateCellObservable()
        {
            return _sheet.Form.Formset.CreateCellObservable();
        }

        public void FireMacro(IUniformId targetId)
        {
            _sheet.Form.Formset.FireMacro(targetId);
            // Recalculates straight after the macro, so its effects are reflected in calculated
            // values.
            Recalculate();
        }
        
        public void Recalculate()
        {
            _sheet.Form.Formset.Update();
        }

        public void SetGlobalName(string identifier, IUniformId uniformId)
        {
            _sheet.Form.DefineName(identifier, uniformId);
        }

        public IObservable<UnusedType> Recalculated => _recalculated;

        public void SendDebugCommand(string cmd, ViewPosId activeViewPosition, ICellBase selectedActiveModelCell)
        {
            // Sheets that are not SheetAdapter ignore debug commands without any error.
            if (_sheet is SheetAdapter adapted)
            {
                IActiveSheet activeSheet = adapted.Inner;
                activeSheet.Formset.SendDebugCommand(cmd, activeViewPosition, selectedActiveModelCell);
            }
        }

        public IUniformId ResolveRelativeId(IUniformId id)
        {
            return _sheet.MakeNonRelative(id);
        }

        private readonly ISubject<UnusedType> _recalculated = new Subject<UnusedType>();

        /// <summary>
        /// One shared instance serves as the read-only side of every trampoline cell this adaptor
        /// creates.
        /// </summary>
        private static readonly ICellBase DefaultReadOnlyCell = new DefaultReadOnlyCell();

        private void FormsetRecalculated(object sender, EventArgs e)
        {
            // Only the fact that a recalculation happened matters, so a default payload is sent.
            _recalculated.OnNext(default(UnusedType));
        }

        /// <summary>
        /// Tries three steps in order: a local ResolveId, then a formset-wide lookup, then a
        /// trampoline. A non-null sheet therefore always gives a non-null cell. A null sheet throws
        /// NotImplementedException.
        /// </summary>
        private static IUniformId ResolveBackingCell(ISheet sheet, IUniformId cellId, out ICellBase cell)
        {
            if (sheet != null)
            {
                cell = cellId == null ? null : sheet.ResolveId(cellId) as ICellBase;
                if (cell == null)
                {
                    cell = TryResolveNonLocalId(sheet, cellId);
                    if (cell == null)
                    {
                        return CreateTrampolineBackingCell(sheet, cellId, out cell);
                    }
                }
                return cell.UniformId;
            }

            throw new NotImplementedException();
        }

        private static ICellBase TryResolveNonLocalId(ISheet sheet, IUniformId cellId)
        {
            ICellBase ret = null;
            if (cellId != null)
            {
                // If the non-relative id names an element with an indirect reference, it is
                // replaced by the cell that the reference resolves to, with a matrix range
                // resolving to its first cell.
                IUniformId makeCellIdNonRelative = sheet.MakeNonRelative(cellId);
                if (sheet.Form.Formset.ResolveId(makeCellIdNonRelative) is IHasIndirectReference from)
                {
                    sheet.Form.Formset.ReferenceResolver.TryResolveToCellUniformId(from.IndirectReference, out makeCellIdNonRelative, true);
                }

                ret = sheet.Form.Formset.ResolveId(makeCellIdNonRelative) as ICellBase;
            }

            return ret;
        }

        private static IUniformId CreateTrampolineBackingCell(ISheet sheet, IUniformId cellId, out ICellBase cell)
        {
            // The lambda captures sheet and cellId, so the real cell is created only if the
            // trampoline calls its factory. Until then, reads go to DefaultReadOnlyCell. The
            // non-relative id is returned even though no real cell exists yet.
            cell = new CellBaseWithTrampoline(() => CreateRealCell(sheet, cellId), DefaultReadOnlyCell);
            return sheet.MakeNonRelative(cellId);
        }

        private static ICellBase CreateRealCell(ISheet sheet, IUniformId cellId)
        {
            SheetAdapter adapted = (SheetAdapter)sheet;
            adapted.Inner.SpreadsheetCells.GetOrCreateItem(cellId.GetCellPosition(), out bool _);
            ICell cell = sheet.Cell(cellId);
            return cell;
        }
    }
}
