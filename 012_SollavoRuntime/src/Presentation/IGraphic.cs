using Sollavo.Core;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// A free-placed graphic on a sheet, numbered within its sheet.
    /// </summary>
    public interface IGraphic : IIdentifiable<int>, IHasSheetUniqueId
    {
        GraphicType GraphicType { get; }

        ViewPosId SheetUniqueId { get; }
    }
}
