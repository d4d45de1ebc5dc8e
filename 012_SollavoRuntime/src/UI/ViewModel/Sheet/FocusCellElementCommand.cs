using System;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using System.Windows;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Presentation;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
	public class FocusCellElementCommand : SheetViewModelCommand<CellElement>
	{
		/// <summary>
		/// Focusing a cell element makes its cell the active cell, as navigating to it does: the
		/// cell (its whole merged block) is brought into view, selected and opened for edit. A
		/// parameter that is not a cell element does nothing.
		/// </summary>
		protected override void Execute(SheetViewModel viewModel, CellElement element)
		{
			if (null == element)
				return;

			var positioned = element.CellPresentation as IPositionedCellPresentation;
			if (null != positioned)
			{
				viewModel.SetCell(positioned);
				return;
			}

			var matrixCell = element.CellPresentation as IMatrixCellPresentation;
			if (null == matrixCell)
				return;

			viewModel.ScrollIntoView(matrixCell.CellPosition);
			viewModel.SetCell(matrixCell);
		}
	}
}
