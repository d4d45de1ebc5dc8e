namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// Whether a cell takes input: Normal cells are locked; Unlocked cells take input; Overridable
    /// cells take input over their calculated value.
    /// </summary>
    public enum CellPresentationLockState
    {
        Normal = 0,
        Unlocked = 1,
        Overridable = 2
    }
}
