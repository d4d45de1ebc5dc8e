namespace Sollavo.Runtime.Structure.Forms.Client
{
    /// <summary>
    /// Whether a formset closed, or a subscriber to Closing cancelled it.
    /// </summary>
    public enum CloseResult
    {
        Closed,
        Cancelled,
    }
}
