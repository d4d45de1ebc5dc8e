using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// A cell placed by a rectangle instead of a grid position.
    /// </summary>
    public interface IPositionedCellPresentation : ICellPresentation, IHasSheetUniqueId
    {
        RectDimension Position { get; set; }

        ViewPosId SheetUniqueId { get; }
    }
}
