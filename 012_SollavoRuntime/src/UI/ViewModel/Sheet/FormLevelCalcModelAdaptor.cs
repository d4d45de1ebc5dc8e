/*
 * Adapts one form and its formset to the calculation-model interface used by sheet view models.
 * Cell lookups go through the form's ResolveId. Reference resolution, recalculation, cell
 * observables and name definitions are delegated to the form or its formset. The formset's
 * Recalculated event, subscribed in the constructor, is re-published as a payload-free
 * notification on an Rx subject.
 */
using System;
using System.Reactive.Subjects;
using Sollavo.Core;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Calculation.Reference;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Calculation.Values.Tables;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class FormLevelCalcModelAdaptor : ICalcModelAdaptor
    {
        private readonly IForm _form;
        /// <summary>
        /// Carries no data, only the fact that the formset recalculated; subscribers get one OnNext
        /// for each event.
        /// </summary>
        private readonly ISubject<UnusedType> _recalculated = new Subject<UnusedType>();

        public FormLevelCalcModelAdaptor(IForm form)
        {
            _form = form;
            // Subscribed once per adaptor; each Recalculated event raised by the formset becomes
            // one OnNext on _recalculated.
            _form.Formset.Recalculated += FormsetRecalculated;
        }


        #region Implementation of ICalcModelAdaptor

        public IUniformId ResolveBackingCell(IUniformId cellId, out ICellBase cell)
        {
            return ResolveBackingCell(_form, cellId, out cell);
        }

        public IUniformId CreateBackingCell(IUniformId cellId, out ICellBase cell)
        {
            throw new NotImplementedException();
        }

        public IRuntimeElement ResolveEffectiveElement(IRuntimeElement element)
        {
            return this.ResolveEffectiveElementDefaultImpl(element);
        }

        public IUniformId ResolveActiveModelCell(IUniformId cellId, out IActiveMatrixCell cell)
        {
            cell = null;
            return null;
        }

        public IRuntimeElement ResolveEffectiveElement(IUniformId cellId, int record, out bool isSubCellElement)
        {
            ICellBase cell;
            // An id that does not resolve to a cell gives null with isSubCellElement false.
            if (ResolveBackingCell(cellId, out cell) == null)
            {
                isSubCellElement = false;
                return null;
            }

            // Records are 1-based table rows, and record 0, a negative record or a non-table value
            // returns the cell itself. For a table with 3 rows, record 2 returns the element at
            // row 2, column 1, while record 4 returns null with isSubCellElement true, which marks
            // a row past the end.
            if (record > 0 && cell.Value.IsTable)
            {
                ITable elem = cell.Value.AsTable;
                if (record > elem.NumRows)
                {
                    isSubCellElement = true;
                    return null;
                }

                isSubCellElement = true;
                return elem.GetElement(record, 1); // row, column
            }
            else
            {
                isSubCellElement = false;
                return cell;
            }

        }

        public IUniformId ResolveActiveModelCellId(IReference reference, bool resolveMatrixRangeToFirstCell)
        {
            IUniformId id;
            // Gives null instead of an id when the reference does not resolve to a cell;
            // resolveMatrixRangeToFirstCell passes straight through to the resolver.
            return _form.Formset.ReferenceResolver.TryResolveToCellUniformId(reference, out id,
                                                                             resolveMatrixRangeToFirstCell)
                       ? id
                       : null;
        }

        public FormattedValue GetCellValueAsText(ValueFormat format, IValueFormattingServices formattingServices,
                                                 IRuntimeElement element)
        {
            // A null element formats to FormattedValue.Empty and never reaches the formatting
            // services.
            if (null == element)
                return FormattedValue.Empty;

            return formattingServices.FormatCellValue(format, element);
        }

        public string GetFormName(IUniformId id)
        {
            // Prefers the form name from the non-relative id; when MakeNonRelative yields null,
            // the name comes from the id as given.
            var uid = ResolveRelativeId(id);

            return uid != null ? uid.GetFormKey().Name : id.GetFormKey().Name;
        }


        public ICellObservable<ICellBase> CreateCellObservable()
        {
            return _form.Formset.CreateCellObservable();
        }

        public void FireMacro(IUniformId targetId)
        {
            throw new NotImplementedException();
        }

        public void Recalculate()
        {
            _form.Formset.Update();
        }

        public void SetGlobalName(string identifier, IUniformId uniformId)
        {
            _form.DefineName(identifier, uniformId);
        }

        public IObservable<UnusedType> Recalculated
        {
            get { return _recalculated; }
        }

        public void SendDebugCommand(string cmd, Core.Layout.ViewPosId activeViewPosition,
                                     ICellBase selectedActiveModelCell)
        {
            // Debug commands reach a formset only when the form is a FormAdapter, and then they go
            // to the formset of its inner form; any other form ignores them.
            var formAdapter = _form as FormAdapter;
            if (formAdapter != null)
            {
                var activeForm = formAdapter.Inner;
                activeForm.Formset.SendDebugCommand(cmd, activeViewPosition, selectedActiveModelCell);
            }
        }

        public IUniformId ResolveRelativeId(IUniformId id)
        {
            return _form.MakeNonRelative(id);
        }

        #endregion

        private void FormsetRecalculated(object sender, EventArgs e)
        {
            // UnusedType carries no payload, so its default value is sent.
            _recalculated.OnNext(default(UnusedType));
        }

        private static IUniformId ResolveBackingCell(IForm form, IUniformId cellId, out ICellBase cell)
        {
            if (null != form)
            {
                // A null id and a resolved object that is not an ICellBase both give null;
                // otherwise the returned id is taken from the resolved cell rather than from
                // cellId.
                cell = cellId == null ? null : form.ResolveId(cellId) as ICellBase;
                return cell == null ? null : cell.UniformId;
            }
            else
            {
                throw new NotImplementedException();
            }
        }
    }
}
