/*
 * Converts between WPF media colours and the runtime presentation colour, and builds a solid brush
 * from the latter. Because the namespace is System.Windows.Media, these extensions are visible
 * wherever that namespace is imported.
 */
using Sollavo.Runtime.Presentation;
using System.Windows.Media;

namespace System.Windows.Media
{
    public static class ColorExtensions
    {
        public static Sollavo.Runtime.Presentation.Color ToRuntimePresentationColor(this Color color)
        {
            // The argument order differs between the two conversions: red, green, blue, alpha
            // here, and alpha first in FromArgb below.
            return new Sollavo.Runtime.Presentation.Color(color.R, color.G, color.B, color.A);
        }

        public static Color ToWindowsMediaColor(this Sollavo.Runtime.Presentation.Color color)
        {
            return Color.FromArgb(color.Alpha, color.Red, color.Green, color.Blue);
        }

        public static Brush GetBrush(this Sollavo.Runtime.Presentation.Color color)
        {
            // A new brush is created on every call.
            return new SolidColorBrush(color.ToWindowsMediaColor());
        }
    }
}
