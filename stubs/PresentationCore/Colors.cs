// Stand-in for WPF's colour (System.Windows.Media, PresentationCore), with the members 012's
// presentation model calls.
namespace System.Windows.Media
{
    /// <summary>
    /// Channels can't be set here, unlike WPF's Color with public setters.
    /// </summary>
    public struct Color
    {
        public byte A { get; private set; }
        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };
    }

    public static class Colors
    {
        public static Color Black => Color.FromArgb(255, 0, 0, 0);
        public static Color White => Color.FromArgb(255, 255, 255, 255);
        public static Color Transparent => Color.FromArgb(0, 255, 255, 255);
    }
}
