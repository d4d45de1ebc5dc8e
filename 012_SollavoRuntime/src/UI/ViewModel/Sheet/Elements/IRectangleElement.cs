/*
 * Declares a sheet element with a settable width and height that can test whether a WPF point lies
 * inside it.
 */
using System.Windows;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.Elements
{
    public interface IRectangleElement : ISheetViewModelElement
    {
        double Height { get; set; }
        double Width { get; set; }

        bool Contains(Point pt);
    }
}
