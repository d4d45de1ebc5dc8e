using System;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using System.Windows;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Structure.Forms.Client;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
	public class FocusCellElementCommand : SheetViewModelCommand<CellElement>
	{
		/// <summary>
		/// Always throws; do not bind this command to live input.
		/// </summary>
		protected override void Execute(SheetViewModel viewModel, CellElement element)
		{
			throw new NotImplementedException();
		}
	}
}
