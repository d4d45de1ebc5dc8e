/*
 * A navigation command that fixes the navigator type to Tab and takes only the direction.
 */
using System.Windows.Input;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class TabNavigationCommand : NavigationDirectionCommandBase
    {
        public TabNavigationCommand(FocusNavigationDirection direction)
            : base(NavigatorType.Tab, direction)
        {

        }
    }
}
