/*
 * Collects the positioned chunks of one line and widens BoundingRect by a union on each Add.
 * TextLayoutEngine leaves FollowsLastLine false only for the first line of a block.
 */
using System.Collections.Generic;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Layout.Text
{
    public class LayedOutTextLine
    {
        private readonly IList<LayedOutTextChunk> _chunks;

        public LayedOutTextLine()
        {
            _chunks = new List<LayedOutTextChunk>();
            // Stays RectDimension.Invalid until the first Add unions in a chunk's rectangle.
            BoundingRect = RectDimension.Invalid;
        }

        public IEnumerable<LayedOutTextChunk> Chunks
        {
            get { return _chunks; }
        }

        public RectDimension BoundingRect { get; private set; }

        public bool FollowsLastLine { get; set; }

        public void Add(LayedOutTextChunk chunk)
        {
            _chunks.Add(chunk);
            BoundingRect = BoundingRect.Union(chunk.BoundingRect);
        }
    }
}
