/*
 * Movement choices for ISheetViewModel.GetNextViewLocation: a start location plus six directions.
 */
namespace Sollavo.Runtime.UI.ViewModel
{
    public enum NextViewLocationFlags
    {
        StartLocation,
        Forward,
        Backward,
        Up,
        Down,
        Left,
        Right
    }
}
