using Sollavo.Core.Layout;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Presentation.Rendering;

namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// Draws a sheet, laid out from its presentation and its values, onto a render target.
    /// </summary>
    public interface IStaticSheetRenderer
    {
        void Render(IStaticRenderTarget renderTarget, IViewportMapping viewportMapping,
                    ISheetPresentation sheetPresentation, ICalcModelAdaptor viewCalcModelAdaptor,
                    IValueFormattingServices formattingServices);
    }
}
