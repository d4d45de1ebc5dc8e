/*
 * Pairs a laid-out text chunk with the positions to use for screen drawing and for printing. The
 * default variant copies both positions unchanged from the chunk. The WPF variant also carries a
 * prepared FormattedText.
 */
namespace Sollavo.Runtime.Presentation.Rendering
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    using Sollavo.Core.Collections.Spans;
    using Sollavo.Core.Layout;
    using Sollavo.Core.Matrix;
    using Sollavo.Runtime.Presentation.Layout;
    using Sollavo.Runtime.Presentation.Layout.Text;

    public abstract class ProcessedTextChunk
    {
        public LayedOutTextChunk TextChunk { get; set; }

        /// <summary>
        /// A public field, not a property, so code can change its members in place.
        /// </summary>
        public PointDimension ProcessedDrawPos;

        public Point ProcessedPrintPos { get; set; }
    }

    public sealed class DefaultProcessedTextChunk : ProcessedTextChunk
    {
        /// <summary>
        /// The Select is deferred, so each enumeration of the result creates new chunk objects with
        /// the same positions copied from the inputs.
        /// </summary>
        public static IEnumerable<ProcessedTextChunk> Process(IEnumerable<LayedOutTextChunk> chunks)
        {
            return chunks.Select(
                x => new DefaultProcessedTextChunk
                         {
                             TextChunk = x,
                             ProcessedDrawPos = x.DrawPos,
                             ProcessedPrintPos = x.PrintLocation
                         });
        }
    }

    public class ProcessedWpfTextChunk : ProcessedTextChunk
    {
        /// <summary>
        /// Holds a WPF FormattedText prepared for this chunk. Nothing here fills it.
        /// </summary>
        public FormattedText FormattedText { get; set; }
    }
}
