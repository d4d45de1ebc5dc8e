using Sollavo.Core.Layout;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Presentation.Rendering;
using Sollavo.Runtime.UI.ViewModel;

namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// Draws a sheet, laid out from a view's data source, from a sheet presentation and its
    /// values, or already laid out, onto a render target.
    /// </summary>
    public interface IStaticSheetRenderer
    {
        void Render(IStaticRenderTarget renderTarget, IViewportMapping viewportMapping, ISheetViewDataSourceContext context);

        void Render(IStaticRenderTarget renderTarget, IViewportMapping viewportMapping,
                    ISheetPresentation sheetPresentation, ICalcModelAdaptor viewCalcModelAdaptor,
                    IValueFormattingServices formattingServices);

        void Render(IStaticRenderTarget renderTarget, ISheetLayout sheetLayout);
    }
}
