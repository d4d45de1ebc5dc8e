/*
 * Describes a text graphic whose bounding rectangle is its Rectangle property and whose element
 * type is always Text. Position is recomputed from the rectangle's lower-left corner on every
 * read, so moving Rectangle moves Position too.
 */
using System.Diagnostics.CodeAnalysis;
using Sollavo.Core.Layout;
using Sollavo.Core.Values;
using Sollavo.Runtime.Presentation.Layout.Text;
using Sollavo.Runtime.Presentation.Standard;

namespace Sollavo.Runtime.Presentation.Layout
{
    public class TextGraphicElement : GraphicElementBase, ITextElement
    {
        public RectInt Rectangle { get; set; }

        public override GraphicElementType ElementType
        {
            get { return GraphicElementType.Text; }
        }

        public override RectInt BoundingRect
        {
            get { return Rectangle; }
        }

        public string Text { get; set; }
        public TextFormat Format { get; set; }

        public PointInt Position
        {
            get { return Rectangle.LowerLeft(); }
        }
    }
}
