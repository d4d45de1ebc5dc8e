/*
 * A graphic element for a solid color-filled rectangle, reported with element type Rectangle.
 */
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// Represents a rectangle filled with a color.
    /// </summary>
    public class FilledRectangleElement : GraphicElementBase, IFilledRectangleElement
    {
        public override GraphicElementType ElementType
        {
            get { return GraphicElementType.Rectangle; }
        }

        /// <summary>
        /// The clipping bounds are exactly the filled rectangle, so setting Rectangle also moves
        /// the bounds.
        /// </summary>
        public override RectInt BoundingRect
        {
            get { return Rectangle; }
        }

        public RectInt Rectangle { get; set; }        
        public Color FillColor { get; set; }
    }
}
