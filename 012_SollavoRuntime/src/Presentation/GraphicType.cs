namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// The kind of a free-placed graphic on a sheet; graphics of a sheet sort by it first.
    /// </summary>
    public enum GraphicType
    {
        Text = 0,
        Line = 1,
        Image = 2
    }
}
