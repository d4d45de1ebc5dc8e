namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// A row of a drawn grid.
    /// </summary>
    public interface IGridRow
    {
    }
}
