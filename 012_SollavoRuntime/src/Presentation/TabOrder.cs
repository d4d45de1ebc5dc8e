namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// The order in which tabbing visits a sheet's cells: along rows, down columns, or by each
    /// cell's own tab order number.
    /// </summary>
    public enum TabOrder
    {
        LeftToRight = 0,
        TopToBottom = 1,
        Explicit = 2
    }
}
