using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Presentation;

namespace Sollavo.Runtime.UI.ViewModel
{
    /// <summary>
    /// Defines an interface used to initialize a new ISheetViewDataSource instance.
    /// </summary>
    public interface ISheetViewDataSourceContext
    {
        /// <summary>
        /// Gets an ISheetPresentation instance we will use to populate the view with elements.
        /// </summary>
        ISheetPresentation SheetPresentation { get; }

        /// <summary>
        /// Gets an ICalcModelAdaptor interface instance to use when generating elements for the current sheet view.
        /// </summary>
        ICalcModelAdaptor CalcModelAdaptor { get; }

        /// <summary>
        /// Gets an IValueFormattingServices interface to use when formatting "rich" values for the current sheet view.
        /// </summary>
        IValueFormattingServices ValueFormattingServices { get; }

        /// <summary>
        /// Resolves model ranges, such as print areas, into layout dimensions for this sheet view.
        /// </summary>
        IModelAreaResolutionServices ModelAreaResolutionServices { get; }
    }
}
