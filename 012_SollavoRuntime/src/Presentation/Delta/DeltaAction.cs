namespace Sollavo.Runtime.Presentation.Delta
{
    /// <summary>
    /// What a collection change did with the item it names.
    /// </summary>
    public enum DeltaAction
    {
    }
}
