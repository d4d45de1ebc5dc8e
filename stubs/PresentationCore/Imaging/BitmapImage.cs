// Stand-in for WPF's BitmapImage (System.Windows.Media.Imaging, PresentationCore), with the
// members 012's laid-out image and GDI+ render target call: it holds the stream it is given,
// which the GDI+ target decodes itself.
using System.IO;

namespace System.Windows.Media.Imaging
{
    public sealed class BitmapImage : BitmapSource
    {
        public Stream StreamSource { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
