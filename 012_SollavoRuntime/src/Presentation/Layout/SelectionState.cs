namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// Whether a graphic element is selected; nothing sets or reads one yet.
    /// </summary>
    public enum SelectionState
    {
    }
}
