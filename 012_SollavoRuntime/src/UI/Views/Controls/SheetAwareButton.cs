/*
 * Defines WPF buttons that pass themselves, tagged HostedControlType.Button, to
 * UiEventHandler<THandlerContext>.WireUp during construction; SheetAwareButton fixes the context
 * type to ButtonElement and adds nothing else.
 */
using System.Windows.Controls;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using Sollavo.Runtime.UI.ViewModel.Sheet.Interactivity;
using Sollavo.Runtime.UI.Views.Interactivity;

namespace Sollavo.Runtime.UI.Views.Controls
{
    public class SheetAwareButtonWithUiHandler<THandlerContext> : Button
        where THandlerContext : class, ISupportUiEventHandler<THandlerContext>
    {
        public SheetAwareButtonWithUiHandler ()
        {
            UiEventHandler<THandlerContext>.WireUp (this, HostedControlType.Button);
        }
    }

    public class SheetAwareButton : SheetAwareButtonWithUiHandler<ButtonElement>
    {
        public SheetAwareButton() {}
    }
}
