/*
 * Commits the pending edit through the sheet's active cell model; the element the command is
 * invoked with plays no part in it.
 */
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Core.Model;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
	public class CommitEditCellElementCommand : SheetViewModelCommand<CellElement>
	{
		protected override void Execute(SheetViewModel viewModel, CellElement element)
		{
			viewModel.ActiveCellModel.CommitEdit();
		}
	}
}
