/*
 * Presents a cell placed by a rectangle instead of a grid position. Position starts as
 * RectDimension.Invalid until set. Both Id and SheetUniqueId are derived from it, so moving the
 * cell changes its identity.
 */
using Sollavo.Core;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Presentation.Standard
{
    class PositionedCellPresentation : CellPresentation<RectDimension>, IPositionedCellPresentation
    {
        internal PositionedCellPresentation(SheetPresentation sheet)
            : base(sheet)
        { Position = RectDimension.Invalid; }

        public RectDimension Position { get; set; }

        public ViewPosId SheetUniqueId
        {
            // Uses only the top-left corner at full precision, so two cells sharing that corner
            // get the same identifier.
            get { return ViewPosId.CreateSpecial((byte)SheetUniqueIdKind.PositionedCell, Position.Top.FullPrecision, Position.Left.FullPrecision); }
        }

        protected override UniformIdAxis GetUniformIdAxis()
        { return FormsetUniformIdAxis.PositionedCell; }

        public override RectDimension Id
        { get { return Position; } }

        public override IHasUniformId GetChild(IUniformIdSegment segment)
        {
            throw new System.NotImplementedException();
        }
    }
}
