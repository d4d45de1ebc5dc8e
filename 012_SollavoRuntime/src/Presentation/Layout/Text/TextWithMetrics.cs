using System.Windows;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Layout.Text
{
    /// <summary>
    /// A chunk of text with display metrics.
    /// </summary>
    public class TextWithMetrics
    {
        /// <summary>
        /// The text in this chunk.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// The format of this text chunk.
        /// </summary>
        public TextFormat Format { get; set; }

        /// <summary>
        /// The width of this text chunk.
        /// </summary>
        public Dimension Width { get; set; }

        /// <summary>
        /// The height of this text chunk.
        /// </summary>
        public Dimension Height { get; set; }

        /// <summary>
        /// The descent of this text chunk.
        /// </summary>
        public Dimension Descent { get; set; }

        /// <summary>
        /// True when a newline followed this text in the source; both line builders close the line
        /// after such a run.
        /// </summary>
        public bool EndsWithCarriageReturn { get; set; }
    }
}
