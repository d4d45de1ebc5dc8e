/*
 * A small command button attached to a sheet element. Executing it runs its command with the sheet
 * as the parameter, and CreateNull gives a zero-size, disabled widget bound to the null command.
 */
using Sollavo.Core.Model;
using Sollavo.Core.Collections;
using System.Windows.Input;
using Sollavo.Runtime.UI.ViewModel.Sheet;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.Elements
{
	public class WidgetElement : RectangleElement
	{
		public WidgetElement(SheetViewModel sheet, ICommand command)
			: base(sheet)
		{
			Command = command;
		}

		public ICommand Command { get; private set; }

		public void ExecuteCommand()
		{
			Command.Execute(Sheet);
		}

		public RelativePosition RelativePosition { get; set; }

		public string ImageSource { get; set; }

		public string Name { get; set; }

		public static WidgetElement CreateNull(SheetViewModel viewModel)
		{
			return new WidgetElement(viewModel, SheetViewModelCommands.Null)
			{
				Width = 0,
				Height = 0,
				Enabled = false
			};
		}
	}
}
