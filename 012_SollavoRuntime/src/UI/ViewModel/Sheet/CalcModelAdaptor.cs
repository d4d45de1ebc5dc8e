/*
 * Connects a sheet's UI model to the calculation model behind it. UI cell ids are resolved to
 * backing calculation cells, either directly or through an indirect reference, and also to
 * active-model cells and to rows of table values. Formatting, macros, recalculation and name
 * definitions are handed on to the sheet's form and formset. The constructor subscribes to the
 * formset's Recalculated event, and each time it fires the adaptor pushes a notification through
 * its own observable, so UI code can subscribe with Rx instead of attaching to the event.
 */
using System;
using System.Linq;

using System.Reactive.Subjects;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Calculation.Reference;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Calculation.Values.Tables;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor;
using System.Linq.Expressions;
using Sollavo.Core.Matrix;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class CalcModelAdaptor : ICalcModelAdaptor
    {
        private readonly ISheet _sheet;
        /// <summary>
        /// The Subject turns the formset event into an observable. As with any plain Subject,
        /// subscribers receive only the notifications pushed after they subscribe.
        /// </summary>
        private readonly ISubject<UnusedType> _recalculated = new Subject<UnusedType>();
        
        public CalcModelAdaptor(ISheet sheet)
        {
            _sheet = sheet;
            // The handler is attached as the adaptor is built, so every formset recalculation
            // after construction reaches Recalculated.
            _sheet.Form.Formset.Recalculated += new EventHandler(FormsetRecalculated);
        }

        public IUniformId ResolveBackingCell(IUniformId cellId, out ICellBase cell)
        {
            return ResolveBackingCell(_sheet, cellId, out cell);
        }

        public IUniformId CreateBackingCell(IUniformId cellId, out ICellBase cell)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// With record 0, or when the cell is not a table, the cell itself is returned. Otherwise
        /// the row is read from column 1, counting from 1. For a 3-row table, record 2 gives
        /// GetElement(2, 1), while record 4 gives null with isSubCellElement still true. An
        /// unresolved cell also gives null, but with false.
        /// </summary>
        public IRuntimeElement ResolveEffectiveElement(IUniformId cellId, int record, out bool isSubCellElement)
        {
            ICellBase cell;

            if (ResolveBackingCell(cellId, out cell) == null)
            {
                isSubCellElement = false;
                return null;
            }

            //if a table value look up the record
                //else just return the cell value as the element
            if (record > 0 && cell.Value.IsTable)
            {
                ITable table = cell.Value.AsTable;
                // A row past the end returns null yet still reports a sub-cell element, which
                // tells it apart from a cell that could not be resolved.
                if (record > table.NumRows)
                {
                    isSubCellElement = true;
                    return null;
                }
                else
                {
                    isSubCellElement = true;
                    return (table.GetElement(record, 1));
                }
            }
            else
            {
                isSubCellElement = false;
                return cell;
            }
        }

        public IRuntimeElement ResolveEffectiveElement(IRuntimeElement element)
        {
            return CalcModelAdapterHelper.ResolveEffectiveElementDefaultImpl(this, element);
        }

        /// <summary>
        /// A cell is passed back only when the id resolves to a CellAdapter. The id returned is
        /// that active cell's own id, not the id given. A null id or any other resolved type gives
        /// a null cell and a null result.
        /// </summary>
        public IUniformId ResolveActiveModelCell(IUniformId cellId, out IActiveMatrixCell cell)
        {
            cell = null;

            //used to pass back cell
            if (cellId != null)
            {
                IHasUniformId match = _sheet.ResolveId(cellId);
                if (match is CellAdapter)
                    cell = (match as CellAdapter).ActiveCell;
            }

            return (cell == null) ? null : cell.UniformId;
        }
        
        public IUniformId ResolveActiveModelCellId(IReference reference, bool resolveMatrixRangeToFirstCell)
        {
            IUniformId cellId;

            // The range flag goes straight to the formset's reference resolver, and a failed
            // resolution becomes null rather than an exception.
            if (_sheet.Form.Formset.ReferenceResolver.TryResolveToCellUniformId(reference, out cellId, resolveMatrixRangeToFirstCell))
                return cellId;
            else
                return null;
         }

        public FormattedValue GetCellValueAsText(ValueFormat format, IValueFormattingServices formattingServices, IRuntimeElement element)
        {
            // A null element yields FormattedValue.Empty without calling the formatting services.
            if (element == null)
                return FormattedValue.Empty;

            return formattingServices.FormatCellValue(format, element);
        }

        public string GetFormName(IUniformId id)
        {
            //If it resolves to an active model id, get the cell's form name, otherwise get the specified form's name
            IUniformId activeId = this.ResolveRelativeId(id);
            // When MakeNonRelative returns null, the form key is read from the id exactly as
            // given.
            if (activeId != null)
                return activeId.GetFormKey().Name;
            else
                return id.GetFormKey().Name;
        }

        /// <summary>
        /// The cell observable is used for conditional formatting
        /// </summary>
        public ICellObservable<ICellBase> CreateCellObservable()
        {
            return _sheet.Form.Formset.CreateCellObservable();
        }
        public void FireMacro(IUniformId targetId)
        {
            _sheet.Form.Formset.FireMacro(targetId);
            // The formset's Update runs right after the macro, so its effects are recalculated
            // before this call returns.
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

        public IObservable<UnusedType> Recalculated { get { return _recalculated; } }

        public void SendDebugCommand(string cmd, ViewPosId activeViewPosition, ICellBase selectedActiveModelCell)
        {
            // Only a SheetAdapter exposes the inner active sheet, so for any other sheet the
            // command is silently ignored.
            if (this._sheet is SheetAdapter)
            {
                IActiveSheet inner = (this._sheet as SheetAdapter).Inner;
                inner.Formset.SendDebugCommand(cmd, activeViewPosition, selectedActiveModelCell);
            }
        }
       

        //Since the UI model is now composed of Adapters around the calc model, we need to remove the Adapter wrapper from the end of the ID
        public IUniformId ResolveRelativeId(IUniformId id)
        {
            return _sheet.MakeNonRelative(id);
        }

        private void FormsetRecalculated(object sender, EventArgs e)
        {
            // One notification is pushed for each formset event, and the event's sender and
            // arguments are dropped.
            _recalculated.OnNext(0);
        }

        /// <summary>
        /// A null id returns null. A direct ICellBase match returns its own id. An
        /// IHasIndirectReference is followed to the id it points at. Any other match returns null,
        /// and in every non-throwing path the cell is set.
        /// </summary>
        private static IUniformId ResolveBackingCell(ISheet sheet, IUniformId cellId, out ICellBase cell)
        {
            if (sheet == null)
            {
                throw new NotImplementedException();
            }

            if (cellId == null)
            {
                cell = null;
                return null;
            }

            IHasUniformId idOfResolved = sheet.ResolveId(cellId);
            if (idOfResolved is ICellBase)
            {
                cell = idOfResolved as ICellBase;
                return cell.UniformId;
            }
            else if (idOfResolved is IHasIndirectReference)
            {
                // The target is resolved against the whole formset rather than this sheet. If the
                // target is not a cell, the method returns null.
                cell = sheet.Form.Formset.ResolveId((idOfResolved as IHasIndirectReference).IndirectReference.ReferenceUniformId) as ICellBase; //indirect ref is to the cell, we are resolving a backing cell in here
                
                if (cell == null)
                    return null;

                return cell.UniformId;
            }
            else
            {
                cell = null;
                return null;
            }
        }
    }

  
}
