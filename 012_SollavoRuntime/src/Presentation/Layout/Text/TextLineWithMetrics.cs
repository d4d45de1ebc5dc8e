/*
 * Accumulates the measured chunks of one line: Width is the sum of the chunk widths, while Height,
 * Descent and Size take the largest chunk value, with Size coming from each chunk's font size.
 * Chunks of width 20 and height 12, plus width 30 and height 16, give Width 50 and Height 16.
 */
using System.Collections.Generic;
using Sollavo.Core.Layout;
using Sollavo.Runtime.Calculation.Formatting;

namespace Sollavo.Runtime.Presentation.Layout.Text
{
    public class TextLineWithMetrics
    {
        private readonly IList<TextWithMetrics> _chunks;

        public TextLineWithMetrics()
        {
            _chunks = new List<TextWithMetrics>();
            Width = Dimension.Zero;
            Height = Dimension.Zero;
            Descent = Dimension.Zero;
            Size = Dimension.Zero;
        }

        public IEnumerable<TextWithMetrics> Chunks
        {
            get { return _chunks; }
        }

        public Dimension Width { get; private set; }
        public Dimension Height { get; private set; }
        public Dimension Descent { get; private set; }
        public Dimension Size { get; private set; }

        public void Add(TextWithMetrics chunk)
        {
            _chunks.Add(chunk);
            Width += chunk.Width;
            Height = Height.Max(chunk.Height);
            Descent = Descent.Max(chunk.Descent);
            Size = Size.Max(chunk.Format.Size);
        }

        /// <summary>
        /// Wrap and BreakOnCarriageReturns use a count of zero to detect an empty line.
        /// </summary>
        public int ChunkCount
        {
            get { return _chunks.Count; }
        }
    }
}
