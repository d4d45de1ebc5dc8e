/*
 * Accumulates the measured lines of a whole block: Width is the widest line, while Height and Size
 * are sums over the lines. For lines of width 30 and 50 and height 12 and 14, Width becomes 50 and
 * Height 26.
 */
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Layout.Text
{
    public class TextBlockWithMetrics
    {
        private readonly IList<TextLineWithMetrics> _lines;

        public TextBlockWithMetrics()
        {
            _lines = new List<TextLineWithMetrics>();
            Width = Dimension.Zero;
            Height = Dimension.Zero;
            Size = Dimension.Zero;
        }

        public IEnumerable<TextLineWithMetrics> Lines
        {
            get { return _lines; }
        }

        public Dimension Width { get; private set; }
        public Dimension Height { get; private set; }
        public Dimension Size { get; private set; }

        public void Add(TextLineWithMetrics line)
        {
            _lines.Add(line);
            Width = Width.Max(line.Width);
            Height += line.Height;
            Size += line.Size;
        }

        /// <summary>
        /// Becomes true once a second line is added.
        /// </summary>
        public bool IsMultiLine { get { return _lines.Count > 1; } }
    }
}
