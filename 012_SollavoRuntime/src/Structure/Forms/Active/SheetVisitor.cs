/*
 * Passes each cell of the wrapped sheet's SpreadsheetCells, cast to IActiveMatrixCell, to the
 * given callback in collection order.
 */
using System;

namespace Sollavo.Runtime.Structure.Forms.Active
{
	public class SheetVisitor
	{
		private readonly IActiveSheet _sheet;

		public SheetVisitor(IActiveSheet sheet)
		{
			_sheet = sheet;
		}

		public void Accept(Action<IActiveCell> visitor)
		{
			foreach (IActiveMatrixCell cell in _sheet.SpreadsheetCells.Items)
			{
				visitor(cell);
			}
		}
	}
}
