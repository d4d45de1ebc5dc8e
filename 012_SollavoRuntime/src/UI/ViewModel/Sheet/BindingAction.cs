namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    /// <summary>
    /// What to do with a cell binding that hides a row or column: start or stop watching its cell.
    /// The rich editor names the same two actions Add and Remove.
    /// </summary>
    public enum BindingAction
    {
        Watch,
        UnWatch,
        Add = Watch,
        Remove = UnWatch
    }
}
