/*
 * Adapts an active formset element to the calculation model's interface. Ids are resolved through
 * the element, while formset-wide work such as recalculation, macros, cell observation, named
 * references and debug commands is passed to its Formset. Cells found by id are wrapped in
 * CellBaseAdapter so that callers see them as ICellBase. ResolveEffectiveElement builds on
 * ResolveBackingCell and selects a single table entry when it is given a positive record number.
 */
namespace Sollavo.Runtime.Structure.Forms.Active
{
    using System;
    using Sollavo.Core;
    using Sollavo.Core.Collections;
    using Sollavo.Core.Layout;
    using Sollavo.Core.UniformId;
    using Sollavo.Runtime.Calculation.Formatting;
    using Sollavo.Runtime.Calculation.Reference;
    using Sollavo.Runtime.Calculation.Values;
    using Sollavo.Runtime.Calculation.Values.Tables;
    using Sollavo.Runtime.Presentation;
    using Sollavo.Runtime.Reference;
    using Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor;

    public partial class ActiveModelCalcModelAdaptor : ICalcModelAdaptor
    {
        private readonly IActiveFormsetElement _formsetElement;

        public ActiveModelCalcModelAdaptor(IActiveFormsetElement formsetElement)
        {
            _formsetElement = formsetElement;
        }

        /// <summary>
        /// This returns the wrapped cell's own UniformId rather than cellId, so callers get the id
        /// that the resolved cell reports. A null id, or one that does not resolve to an
        /// IActiveCell, yields null with cell also set to null.
        /// </summary>
        public IUniformId ResolveBackingCell(IUniformId cellId, out ICellBase cell)
        {
            if (cellId != null)
            {
                var activeCell = ResolveActiveCell(cellId);
                if (activeCell != null)
                {
                    cell = new CellBaseAdapter(activeCell);
                    return cell.UniformId;
                }
            }

            cell = null;
            return null;
        }

        /// <summary>
        /// A record of 0 or less, or a cell whose value is not a table, returns the cell itself. A
        /// positive record selects that 1-based row in column 1. For example, with a 5-row table,
        /// record 3 returns GetElement(3, 1). Record 6 returns null but still sets
        /// isSubCellElement, so callers can tell "past the table end" from "no cell".
        /// </summary>
        public IRuntimeElement ResolveEffectiveElement(IUniformId cellId, int record, out bool isSubCellElement)
        {
            ICellBase cell;
            if (ResolveBackingCell(cellId, out cell) != null)
            {
                if (record > 0)
                {
                    var element = cell.Value;
                    if (element.IsTable)
                    {
                        var table = element.AsTable;
                        if (record > table.NumRows)
                        {
                            isSubCellElement = true;
                            return null;
                        }
                        isSubCellElement = true;
                        return table.GetElement(record, 1);
                    }
                }
                isSubCellElement = false;
                return cell;
            }
            isSubCellElement = false;
            return null;
        }

        public IRuntimeElement ResolveEffectiveElement(IRuntimeElement element)
        {
            return this.ResolveEffectiveElementDefaultImpl(element);
        }

        #region IActiveModelServices Members

        /// <summary>
        /// This uses the same ResolveId as ResolveActiveCell, but it requires an IActiveMatrixCell
        /// and hands the cell back unwrapped.
        /// </summary>
        public IUniformId ResolveActiveModelCell(IUniformId cellId,
                                                 out IActiveMatrixCell cell)
        {
            cell = null;
            if (cellId != null)
            {
                var resolvable = _formsetElement.ResolveId(cellId);
                cell = resolvable as IActiveMatrixCell;
            }
            return cell != null ? cell.UniformId : null;
        }

        /// <summary>
        /// The resolver's boolean result is discarded, and only the id it assigns to the out
        /// parameter is returned.
        /// </summary>
        public IUniformId ResolveActiveModelCellId(IReference reference, bool resolveMatrixRangeToFirstCell)
        {
            IUniformId uniformId;
            _formsetElement.Formset.ReferenceResolver.TryResolveToCellUniformId(reference, out uniformId,
                                                                                resolveMatrixRangeToFirstCell);
            return uniformId;
        }

        /// <summary>
        /// A null element gives FormattedValue.Empty without calling the formatting services.
        /// </summary>
        public FormattedValue GetCellValueAsText(ValueFormat format, IValueFormattingServices formattingServices, IRuntimeElement element)
        {
            return element != null ? formattingServices.FormatCellValue(format, element) : FormattedValue.Empty;
        }

        /// <summary>
        /// The form key is taken from the non-relative id when MakeNonRelative yields one.
        /// Otherwise it falls back to the id exactly as given.
        /// </summary>
        public string GetFormName(IUniformId id)
        {
            var uniformId = ResolveRelativeId(id);
            if (uniformId != null)
            {
                var formKey = uniformId.GetFormKey();
                return formKey.Name;
            }
            return id.GetFormKey().Name;
        }

        public ICellObservable<ICellBase> CreateCellObservable()
        {
            return new CellObservableAdapter(_formsetElement.Formset.CreateCellObservable());
        }

        /// <summary>
        /// Recalculate runs after every macro, before FireMacro returns.
        /// </summary>
        public void FireMacro(IUniformId targetId)
        {
            _formsetElement.Formset.FireMacro(targetId);
            Recalculate();
        }

        public void Recalculate()
        {
            _formsetElement.Formset.Recalculate();
        }

        public IObservable<UnusedType> Recalculated
        {
            get { return _formsetElement.Formset.Recalculated; }
        }

        /// <summary>
        /// As FormAdapter.DefineName: the name, made when missing, refers to the cell; the cell's
        /// form is the parent of its sheet.
        /// </summary>
        public void SetGlobalName(string identifier, IUniformId uniformId)
        {
            // The explicit cast throws InvalidCastException if the grandparent id resolves to
            // something that is not an IActiveForm.
            var form = (IActiveForm)_formsetElement.Formset.ResolveId(uniformId.Parent.Parent);
            var cellReference = form.Formset.ReferenceCreator.CreateMatrixCellReference(uniformId.Parent, uniformId, true, true);
            form.NamedReferences.GetItem(identifier, true).SetIndirectReference(cellReference);
        }

        public void SendDebugCommand(string cmd, ViewPosId activeViewPosition, ICellBase selectedActiveModelCell)
        {
            _formsetElement.Formset.SendDebugCommand(cmd, activeViewPosition, selectedActiveModelCell);
        }

        #endregion

        /// <summary>
        /// This is a public wrapper over MakeNonRelative, and GetFormName also uses it.
        /// </summary>
        public IUniformId ResolveRelativeId(IUniformId id)
        {
            return _formsetElement.MakeNonRelative(id);
        }

        /// <summary>
        /// The null check means ResolveId is never called with null. Any resolved object that is
        /// not an IActiveCell yields null.
        /// </summary>
        private IActiveCell ResolveActiveCell(IUniformId cellId)
        {
            if (cellId == null)
                return null;

            return _formsetElement.ResolveId(cellId) as IActiveCell;
        }
    }
}
