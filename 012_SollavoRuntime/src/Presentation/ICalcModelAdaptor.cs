using Sollavo.Core.Layout;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Active;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// The calculation model as a sheet view sees it: finds the model cells that presentation
    /// ids name.
    /// </summary>
    public interface ICalcModelAdaptor
    {
        /// <summary>
        /// The element a cell shows for a record: the cell itself, or for a record above 0 on a
        /// table value that row's element (null past the last row, isSubCellElement then true).
        /// </summary>
        IRuntimeElement ResolveEffectiveElement(IUniformId cellId, int record, out bool isSubCellElement);

        /// <summary>
        /// The element that takes a value entered on the given one.
        /// </summary>
        IRuntimeElement ResolveEffectiveElement(IRuntimeElement element);

        /// <summary>
        /// The element's value formatted by the cell's value format; empty for a null element.
        /// </summary>
        FormattedValue GetCellValueAsText(ValueFormat format, IValueFormattingServices formattingServices, IRuntimeElement element);

        /// <summary>
        /// The id of the model cell that cellId names, and that cell; null (and a null cell) when
        /// there is none.
        /// </summary>
        IUniformId ResolveBackingCell(IUniformId cellId, out ICellBase cell);

        IUniformId ResolveActiveModelCell(IUniformId cellId, out IActiveMatrixCell cell);

        /// <summary>
        /// The id made absolute against the element the view shows (a section's bound array).
        /// </summary>
        IUniformId ResolveRelativeId(IUniformId id);

        /// <summary>
        /// Tells of the changes of the cells it is set to watch.
        /// </summary>
        ICellObservable<ICellBase> CreateCellObservable();

        IObservable<UnusedType> Recalculated { get; }

        /// <summary>
        /// Runs the macro bound to the target cell, then recalculates.
        /// </summary>
        void FireMacro(IUniformId targetId);

        void Recalculate();

        /// <summary>
        /// Defines a name (global to the form) for the cell.
        /// </summary>
        void SetGlobalName(string identifier, IUniformId uniformId);

        void SendDebugCommand(string cmd, ViewPosId activeViewPosition, ICellBase selectedActiveModelCell);
    }
}
