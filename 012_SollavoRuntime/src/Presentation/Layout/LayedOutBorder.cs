using System.Windows;
using System.Windows.Media;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// One border line segment with its style, colour and location.
    /// </summary>
    public class LayedOutBorder
    {
        public CellBorderStyle Style { get; set; }

        public Color Color { get; set; }

        /// <summary>
        /// True if this line is horizontal, false if it's vertical
        /// </summary>
        public bool IsHorizontal { get; set; }

        public Rect PrintLocation { get; set; }

        /// <summary>
        /// PrintLocation in whole device pixels.
        /// </summary>
        public RectInt ScreenLocation { get; set; }
    }
}
