/*
 * Concrete, non-generic text box whose UI events are routed through SimpleTextEditViewModel as the
 * handler context.
 */
using Sollavo.Runtime.UI.ViewModel.Sheet.DesignTime;

namespace Sollavo.Runtime.UI.Views.Controls
{
    public class SimpleTextEditTextBox : TextBoxWithUiHandler<SimpleTextEditViewModel>
    {
    }
}
