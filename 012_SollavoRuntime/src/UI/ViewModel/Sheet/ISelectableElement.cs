/*
 * Declares an element that can create the Selection object representing itself.
 */
namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public interface ISelectableElement
    {
        Selection CreateSelectionObject();
    }
}
