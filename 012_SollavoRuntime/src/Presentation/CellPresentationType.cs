namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// How a cell is shown and edited: as text (Normal, also named Standard), a check box, a
    /// button or a graphic.
    /// </summary>
    public enum CellPresentationType
    {
        Normal = 0,
        Standard = Normal,
        CheckBox = 1,
        Button = 2,
        Graphic = 3
    }
}
