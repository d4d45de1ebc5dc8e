// Stand-in for WPF's BitmapSource (System.Windows.Media.Imaging, PresentationCore): the base of
// BitmapImage, an ImageSource.
namespace System.Windows.Media.Imaging
{
    public abstract class BitmapSource : ImageSource
    {
    }
}
