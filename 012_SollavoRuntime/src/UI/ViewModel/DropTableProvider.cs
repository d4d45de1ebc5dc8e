/*
 * Keeps drop tables in the order they were added; DropTables returns the live list, so later
 * additions show through it.
 */
using System.Collections.Generic;
using Sollavo.Runtime.Presentation;

namespace Sollavo.Runtime.UI.ViewModel
{
	public class DropTableProvider: IDropTableProvider
	{
		public IEnumerable<DropTable> DropTables
		{
			get { return _dropTables; }
		}
		public void AddDropTable(DropTable dropTable)
		{
			_dropTables.Add(dropTable);
		}
		private List<DropTable> _dropTables = new List<DropTable>();
	}
}
