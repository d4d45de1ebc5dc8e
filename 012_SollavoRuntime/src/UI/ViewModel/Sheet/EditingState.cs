/*
 * Editing progress in three steps: none, created, editing; the default value is None.
 */
namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public enum EditingState
    {
        None,
        Created,
        Editing
    }
}
