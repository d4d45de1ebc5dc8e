// Stand-in for WPF's VerticalAlignment (PresentationFramework), which 012's cell formats hold.
namespace System.Windows
{
    public enum VerticalAlignment
    {
        Top,
        Center,
        Bottom,
        Stretch
    }
}
