/*
 * Command that cancels editing on the sheet view model's active cell model. The element it is
 * invoked with is not consulted.
 */
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    class CancelEditCellElementCommand : SheetViewModelCommand<CellElement>
    {
        protected override void Execute(SheetViewModel viewModel, CellElement element)
        {
            viewModel.ActiveCellModel.CancelEdit();
        }
    }
}
