/*
 * Base contract for sheet view elements: the owning SheetViewModel, a top-left position, a z-order
 * and a settable used flag.
 */
namespace Sollavo.Runtime.UI.ViewModel.Sheet.Elements
{
    public interface ISheetViewModelElement
    {
        SheetViewModel Sheet { get; }

        double Top { get; set; }
        double Left { get; set; }

        int ZOrder { get; set; }
        bool Used { get; set; }
    }
}
