using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// Something shown on a sheet with a key unique within that sheet (a view position, or a
    /// special id for positioned cells, graphics and text).
    /// </summary>
    public interface IHasSheetUniqueId
    {
        ViewPosId SheetUniqueId { get; }
    }
}
