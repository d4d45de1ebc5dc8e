/*
 * Declares a settable flag saying whether an element wants focus.
 */
namespace Sollavo.Runtime.UI.ViewModel.Sheet.Interactivity
{
    public interface IFocusable
    {
        bool WantsFocus { get; set; }
    }
}
