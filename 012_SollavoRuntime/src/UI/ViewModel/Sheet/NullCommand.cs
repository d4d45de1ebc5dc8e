/*
 * A command that never runs: CanExecute always returns false and Execute is empty, so it can fill
 * any slot that needs a command but no action.
 */
using System.Windows;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class NullCommand : SheetViewModelCommand<SheetViewModelElement>
    {
        public override bool CanExecute(object parameter)
        {
            return false;
        }

        protected override void Execute(SheetViewModel viewModel, SheetViewModelElement element)
        {
        }
    }
}
