using System;
using Sollavo.Core.Layout;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// The calculation model as a sheet view sees it: finds the model cells that presentation
    /// ids name, formats their values, runs macros and recalculation.
    /// </summary>
    public interface ICalcModelAdaptor
    {
        /// <summary>
        /// The id of the model cell that cellId names, and that cell; null (and a null cell) when
        /// there is none.
        /// </summary>
        IUniformId ResolveBackingCell(IUniformId cellId, out ICellBase cell);

        /// <summary>
        /// The element shown for a cell and record: the cell itself, or the record's row of a
        /// table-valued cell (isSubCellElement set).
        /// </summary>
        IRuntimeElement ResolveEffectiveElement(IUniformId cellId, int record, out bool isSubCellElement);

        /// <summary>
        /// The element another element reflects, or the element itself.
        /// </summary>
        IRuntimeElement ResolveEffectiveElement(IRuntimeElement element);

        IUniformId ResolveRelativeId(IUniformId id);

        FormattedValue GetCellValueAsText(ValueFormat format, IValueFormattingServices formattingServices, IRuntimeElement element);

        void SetGlobalName(string identifier, IUniformId uniformId);

        void FireMacro(IUniformId targetId);

        void Recalculate();

        IObservable<UnusedType> Recalculated { get; }

        void SendDebugCommand(string cmd, ViewPosId activeViewPosition, ICellBase selectedActiveModelCell);
    }
}
