/*
 * Holds one positioned run of text in a single format. ScreenLocation is derived from
 * PrintLocation through ToPointInt on each read and cannot be set directly.
 */
using System.Windows;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Layout.Text
{
    public class LayedOutTextChunk
    {
        public string Text { get; set; }
        public RectDimension BoundingRect { get; set; }
        public PointInt ScreenLocation { get { return PrintLocation.ToPointInt(); } }
        public Point PrintLocation { get; set; }
        public PointDimension DrawPos { get; set; }
        public TextFormat Format { get; set; }
        public bool FollowsLastChunk { get; set; }
    }
}
