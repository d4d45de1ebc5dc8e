namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// A column of a drawn grid.
    /// </summary>
    public interface IGridColumn
    {
    }
}
