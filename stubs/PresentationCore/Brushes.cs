// Stand-in for WPF's brushes and pen (System.Windows.Media, PresentationCore), with the members
// 012's static rendering names on its GDI+ and HTML paths: a solid brush is its colour. WPF's
// tiled and drawing brushes are not stood in for (nor is freezing: Mono's Freezable throws).
namespace System.Windows.Media
{
    public abstract class Brush
    {
    }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; private set; }
    }

    public static class Brushes
    {
        public static SolidColorBrush Black => new SolidColorBrush(Colors.Black);
        public static SolidColorBrush White => new SolidColorBrush(Colors.White);
        public static SolidColorBrush Transparent => new SolidColorBrush(Colors.Transparent);
    }

    public sealed class Pen
    {
    }
}
