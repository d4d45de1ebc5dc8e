/*
 * Always-enabled command whose execution publishes a JumpToEvent on the owning sheet's event
 * aggregator, with the command itself as payload rather than the element.
 */
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class JumpToCommand : SheetViewModelCommand<CellElement>
    {

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        protected override void Execute(SheetViewModel viewModel, CellElement element)
        {
            if (null != viewModel)
                viewModel.EventAggregator.GetEvent<JumpToEvent>().Publish(this);
        }
    }
}
