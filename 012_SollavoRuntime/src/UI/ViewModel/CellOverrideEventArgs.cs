/*
 * Event data for overriding a cell, carrying the cell and its presentation; the inherited Handled
 * flag lets a handler mark the override as taken.
 */
using System.ComponentModel;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Presentation;

namespace Sollavo.Runtime.UI.ViewModel
{
	public class CellOverrideEventArgs : HandledEventArgs
	{
		public CellOverrideEventArgs(ICellBase cell, ICellPresentation cellPresentation)
		{
			Cell = cell;
			CellPresentation = cellPresentation;
		}

		public ICellBase Cell { get; private set; }
		public ICellPresentation CellPresentation { get; private set; }
	}
}
