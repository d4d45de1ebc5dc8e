/*
 * Declares a rectangular sheet element that shows an image and may keep its aspect ratio.
 */
using System.Windows.Media;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.Elements
{
    public interface IImageElement : IRectangleElement
    {
        ImageSource Image { get; set; }
        bool PreserveAspect { get; set; }
    }
}
