/*
 * Turns a graphic element from the sheet model into a laid-out object in device coordinates,
 * choosing the layout routine from the graphic's type. The engine keeps the sheet layout given at
 * construction and reads its viewport mapping on every call, so each result reflects the mapping
 * in force when GetLayout runs. Line endpoints and the text rectangle go through ToDevice. An
 * image's top-left corner goes through ToDevicePrecise, while its width and height are taken in
 * WPF units without mapping.
 */
namespace Sollavo.Runtime.Presentation.Layout {
    using System;
    using System.Windows.Media;
    using Core.Layout;

    /// <summary>
    /// Result for a line graphic: both endpoints are already in device coordinates, with the stroke
    /// width and a WPF color beside them.
    /// </summary>
    public class LayedOutGraphicLine : LayedOutGraphic {
        public LayedOutGraphicLine(IGraphic graphic) : base(graphic) {}

        public PointInt From { get; set; }
        public PointInt To { get; set; }
        public double Width { get; set; }
        public Color Color { get; set; }
    }

    internal class GraphicElementLayoutEngine{
        private readonly ISheetLayout _layout;

        public GraphicElementLayoutEngine(ISheetLayout layout) {
            _layout = layout;
        }

        public LayedOutGraphic GetLayout(IGraphic graphic) {
            // A graphic type not handled by one of the three cases throws NotImplementedException.
            switch (graphic.GraphicType) {
                case GraphicType.Line:
                    return LayoutLine(graphic as ILineGraphic);
                case GraphicType.Text:
                    return LayoutText(graphic as ITextGraphic);
                case GraphicType.Image:
                    return LayoutImage(graphic as IImageGraphic);
                default:
                    throw new NotImplementedException();
            }
        }

        private LayedOutGraphic LayoutText(ITextGraphic textPresentation) {
            // Both the device rectangle and the untouched model rectangle are kept, so later text
            // layout can work in either space.
            return new LayoutOutGraphicText(textPresentation) {
                TextRect = _layout.ViewportMapping.ToDevice(textPresentation.Position),
                ModelTextRect = textPresentation.Position,
            };
        }

        private LayedOutGraphic LayoutLine(ILineGraphic linePresentation){
            var mapping = _layout.ViewportMapping;
            var result = new LayedOutGraphicLine(linePresentation){
                From = mapping.ToDevice(linePresentation.From),
                To = mapping.ToDevice(linePresentation.To),
                Width = linePresentation.Width.WpfUnits,
                Color = linePresentation.Color.ToWindowsMediaColor(),
            };
            return result;
        }

        private LayedOutGraphic LayoutImage(IImageGraphic imagePresentation){
            var mapping = _layout.ViewportMapping;
            // Only the corner goes through the precise mapping; width and height stay in WPF units
            // rather than device space.
            var result = new LayedOutGraphicImage(imagePresentation){
                TopLeft = mapping.ToDevicePrecise(imagePresentation.TopLeft),
                Width = imagePresentation.Width.WpfUnits,
                Height = imagePresentation.Height.WpfUnits,
                Source = imagePresentation.Source,
            };
            return result;
        }
    }
}
