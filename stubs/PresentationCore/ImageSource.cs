// Stand-in for WPF's ImageSource (System.Windows.Media, PresentationCore): the sheet view model's
// image elements hold their bitmap as one.
namespace System.Windows.Media
{
    public abstract class ImageSource
    {
    }
}
