/*
 * Describes a straight line graphic between two points, with a width and colour that start at one
 * WPF unit and black. Its sheet-wide identity is derived from the integer Id, tagged with the Line
 * kind.
 */
using System.Windows.Media;
using Sollavo.Core;
using Sollavo.Core.Layout;
using Color=Sollavo.Runtime.Presentation.Color;

namespace Sollavo.Runtime.Presentation.Standard
{
    class LinePresentation : ILineGraphic
    {
        static readonly Dimension DefaultWidth = Dimension.FromWpf(1);
        /// <summary>
        /// Converts the WPF black into the runtime's own Color type.
        /// </summary>
        static readonly Color DefaultColor = Colors.Black.ToRuntimePresentationColor();

        public LinePresentation(int id)
        {
            Width = DefaultWidth;
            Color = DefaultColor;
            Id = id;
        }

        /// COMMON /////////

        public GraphicType GraphicType
        { get { return GraphicType.Line; } }

        /// <summary>
        /// Built from Id alone, so two lines created with the same id get the same identifier.
        /// </summary>
        public ViewPosId SheetUniqueId
        {
            get { return ViewPosId.CreateSpecial((byte)SheetUniqueIdKind.Line, Id); }
        }

        /// UNIQUE /////////

        public PointDimension From
        { get; set; }

        public PointDimension To
        { get; set; }

        public Dimension Width
        { get; set; }

        public Color Color
        { get; set; }

        public int Id { get; private set; }
    }
}
