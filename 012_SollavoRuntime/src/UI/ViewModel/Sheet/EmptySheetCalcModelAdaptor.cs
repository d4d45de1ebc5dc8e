using System;
using System.Reactive.Subjects;
using Sollavo.Core.Layout;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Calculation.Reference;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Structure.Forms;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Static;
using Sollavo.Runtime.UI.ViewModel.Sheet.DesignTime;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    /// <summary>
    /// A dummy/concrete implementation of a <see cref="ICalcModelAdaptor"/> used in contexts
    /// where no real form or form service is operating
    /// </summary>
    /// <remarks>
    /// The use of this object is always a hack - it is usually created as a fallback object
    /// to keep a system running whet one is not properly provided.
    /// </remarks>
    public class EmptySheetCalcModelAdaptor : ICalcModelAdaptor
    {
        /// <summary>
        /// Every cell request gets this single shared read-only cell, so a value set through it is
        /// never held per cell.
        /// </summary>
        private static readonly ICellBase DefaultReadOnlyCell = new DefaultReadOnlyCell();
        /// <summary>
        /// No value is ever pushed to this subject, so subscribers to Recalculated never receive a
        /// notification.
        /// </summary>
        private readonly ISubject<UnusedType> _recalculated = new Subject<UnusedType>();

        /// <summary>
        /// The id comes back unchanged, so callers see every cell as resolved.
        /// </summary>
        public IUniformId ResolveBackingCell(IUniformId cellId, out ICellBase cell)
        {
            cell = DefaultReadOnlyCell;
            return cellId;
        }

        public IUniformId CreateBackingCell(IUniformId cellId, out ICellBase cell)
        {
            cell = DefaultReadOnlyCell;
            return cellId;
        }

        /// <summary>
        /// Returning null means no element backs any cell here.
        /// </summary>
        public IRuntimeElement ResolveEffectiveElement(IUniformId cellId, int record, out bool isSubCellElement)
        {
            isSubCellElement = false;
            return null;
        }

        public IRuntimeElement ResolveEffectiveElement(IRuntimeElement element)
        {
            return CalcModelAdapterHelper.ResolveEffectiveElementDefaultImpl(this, element);
        }

        public IUniformId ResolveActiveModelCell(IUniformId cellId, out IActiveMatrixCell cell)
        {
            cell = null;
            return cellId;
        }

        public IUniformId ResolveActiveModelCellId(IReference reference, bool resolveMatrixRangeToFirstCell)
        {
            return null;
        }

        public FormattedValue GetCellValueAsText(ValueFormat format, IValueFormattingServices formattingServices,
                                                 IRuntimeElement element)
        {
            return FormattedValue.Empty;
        }

        /// <summary>
        /// ResolveRelativeId returns its input here, so the first branch always applies. A null id
        /// throws there.
        /// </summary>
        public string GetFormName(IUniformId id)
        {
            // Just grab the name portion of the Form Key - we don't currently need the full id
            IUniformId uniformId = ResolveRelativeId(id);
            if (uniformId != null)
            {
                // we could get a HAS type object back in which case we should strip back to the form only
                FormKey key = uniformId.GetFormKey();
                return key.Name;
            }

            // doesn't seem like an Active Form Object, so we'll do our best
            return id.GetFormKey().Name; 
        }

        public ICellObservable<ICellBase> CreateCellObservable()
        {
            return new DummyCellObservable<ICellBase>();
        }

        /// <summary>
        /// Macros, recalculation, global names and debug commands are accepted and ignored, which
        /// keeps callers such as the button running.
        /// </summary>
        public void FireMacro(IUniformId targetId)
        {}

        public void Recalculate()
        {}

        public void SetGlobalName(string identifier, IUniformId uniformId)
        {}

        public IObservable<UnusedType> Recalculated
        {
            get { return _recalculated; }
        }

        public void SendDebugCommand(string cmd, ViewPosId activeViewPosition, ICellBase selectedActiveModelCell)
        {
        }

        public IUniformId ResolveRelativeId(IUniformId id)
        {
            return id;
        }
    }
}
