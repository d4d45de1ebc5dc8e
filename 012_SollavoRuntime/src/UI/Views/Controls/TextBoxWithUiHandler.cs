/*
 * Selection-bindable text box that, in its constructor, passes itself to UiEventHandler.WireUp as
 * a hosted TextBox control, so every instance is wired for THandlerContext when it is created.
 */
using Sollavo.Runtime.UI.ViewModel.Sheet.Interactivity;
using Sollavo.Runtime.UI.Views.Interactivity;

namespace Sollavo.Runtime.UI.Views.Controls
{
    public class TextBoxWithUiHandler<THandlerContext> : SelectionBindingTextBox
        where THandlerContext : class, ISupportUiEventHandler<THandlerContext>
    {
        public TextBoxWithUiHandler()
        {
            UiEventHandler<THandlerContext>.WireUp(this, HostedControlType.TextBox);
        }
    }
}
