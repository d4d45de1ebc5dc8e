/*
 * Display states an edit control reports through IEditControlView.EditState: none, selection,
 * edit.
 */
namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public enum EditDisplayMode
    {
        None,
        Selection,
        Edit
    }
}
