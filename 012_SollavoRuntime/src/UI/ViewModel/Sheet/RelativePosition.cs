/*
 * Four relative placements: front, back, top and bottom; the default value is Front.
 */
namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public enum RelativePosition
    {
        Front,
        Back,
        Top,
        Bottom
    }
}
