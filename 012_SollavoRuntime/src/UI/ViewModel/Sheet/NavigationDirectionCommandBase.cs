/*
 * Base for commands that move focus from a sheet element in one fixed direction. Execute looks up
 * the sheet's navigator for the configured type, asks it for the target element and passes that
 * element to the shared focus command. If there is no navigator, or it finds no target, the
 * command does nothing.
 */
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using Sollavo.Core;
using Sollavo.Core.UniformId;
using System.Windows.Input;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public abstract class NavigationDirectionCommandBase : SheetViewModelCommand<SheetViewModelElement>
    {
        private readonly FocusNavigationDirection _direction;
        private readonly NavigatorType _type;

        public NavigationDirectionCommandBase(NavigatorType type, FocusNavigationDirection direction)
        {
            _type = type;
            _direction = direction;
        }

        protected override void Execute(SheetViewModel viewModel, SheetViewModelElement element)
        {
            var navigator = viewModel.NavigationServices.GetNavigator(_type);
            if (navigator == null)
            {
                return;
            }

            var elementToFocus = navigator.NavigateToElement(element, _direction);

            if (elementToFocus == null)
            {
                return;
            }

            // The flag is set before the focus command runs, so it is already true while that
            // command executes; this method never resets it.
            viewModel.NavigationInProgress = true;
            SheetViewModelCommands.FocusCellElement.Execute(elementToFocus);
        }
    }
}
