/*
 * Supplies the four services a sheet view needs: presentation, calculation adaptor, value
 * formatting and model area resolution. SheetViewDataSourceContext stores instances handed in by
 * the caller. EmptySheetViewDataSourceContext builds them from a sheet alone, using an empty
 * calculation adaptor and default formatting. It then constructs a layout from those parts and
 * derives area resolution from the layout. The properties have private setters, so a context does
 * not change after construction.
 */
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.UI.ViewModel.Sheet;

namespace Sollavo.Runtime.UI.ViewModel
{
    public class SheetViewDataSourceContext : ISheetViewDataSourceContext
    {
        /// <summary>
        /// References are stored as given, without null checks or copying.
        /// </summary>
        public SheetViewDataSourceContext(ISheetPresentation sheetPresentation, ICalcModelAdaptor calcModelAdaptor, Calculation.Formatting.IValueFormattingServices valueFormattingServices, IModelAreaResolutionServices modelAreaResolutionServices)
        {
            SheetPresentation = sheetPresentation;
            CalcModelAdaptor = calcModelAdaptor;
            ValueFormattingServices = valueFormattingServices;
            ModelAreaResolutionServices = modelAreaResolutionServices;
        }

        public ISheetPresentation SheetPresentation { get; private set; }

        public ICalcModelAdaptor CalcModelAdaptor { get; private set; }

        public Calculation.Formatting.IValueFormattingServices ValueFormattingServices { get; private set; }

        public IModelAreaResolutionServices ModelAreaResolutionServices { get; private set; }
    }

    /// <summary>
    /// Used for GUIs that do not want to deal with an initialized stored formset, but still
    /// needs a context to refer to.
    /// </summary>
    public class EmptySheetViewDataSourceContext : ISheetViewDataSourceContext
    {
        /// <summary>
        /// The order matters: SheetPresentation, CalcModelAdaptor and ValueFormattingServices are
        /// assigned before the resolver and layout read them, and swapping the steps would pass
        /// nulls.
        /// </summary>
        public EmptySheetViewDataSourceContext(ISheetPresentation sheet)
        {
            SheetPresentation = sheet;
            CalcModelAdaptor = new Sheet.EmptySheetCalcModelAdaptor();
            ValueFormattingServices = new Sheet.DefaultValueFormattingServices();
            var sectionCursorProvider = new SheetSectionCursorProvider();
            // The resolver gets the sheet and the empty adaptor; its third argument is null.
            var visibilityResolver = new Sheet.RowColVisibilityResolver(SheetPresentation, CalcModelAdaptor, null);
            SheetLayout layout 
                    = new SheetLayout(
                            SheetPresentation,
                            CalcModelAdaptor,
                            ValueFormattingServices,
                            sectionCursorProvider,
                            visibilityResolver
                            );
            // Only the resolution services keep the layout; the context exposes no other reference
            // to it.
            ModelAreaResolutionServices
                = new Sheet.ModelAreaResolutionServices(layout);
        }

        public ISheetPresentation SheetPresentation { get; private set; }

        public ICalcModelAdaptor CalcModelAdaptor { get; private set; }

        public Calculation.Formatting.IValueFormattingServices ValueFormattingServices { get; private set; }

        public IModelAreaResolutionServices ModelAreaResolutionServices { get; private set; }
    }
}
