namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// Whether a graphic element is selected.
    /// </summary>
    public enum SelectionState
    {
        None,
        Selected
    }
}
