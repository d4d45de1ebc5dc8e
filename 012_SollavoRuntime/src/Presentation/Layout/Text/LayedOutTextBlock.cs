/*
 * Collects the positioned lines of one text block and keeps BoundingRect as the running union of
 * their rectangles. AsChunks flattens the lines into one chunk sequence in line order.
 */
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Layout.Text
{
    public class LayedOutTextBlock
    {
        private readonly IList<LayedOutTextLine> _lines;

        public LayedOutTextBlock()
        {
            _lines = new List<LayedOutTextLine>();
            BoundingRect = RectDimension.Invalid;
        }

        public IEnumerable<LayedOutTextLine> Lines
        {
            get { return _lines; }
        }

        public RectDimension BoundingRect { get; private set; }
        /// <summary>
        /// A public field that TextLayoutEngine sets to the model text rectangle; Add never changes
        /// it.
        /// </summary>
        public RectDimension ClippingRect;

        public void Add(LayedOutTextLine line)
        {
            _lines.Add(line);
            BoundingRect = BoundingRect.Union(line.BoundingRect);
        }

        public IEnumerable<LayedOutTextChunk> AsChunks()
        {
            return Lines.SelectMany(l => l.Chunks);
        }
    }
}
