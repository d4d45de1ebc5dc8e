/*
 * Supplies cell value lists by returning one shared list instance for every cell and presentation
 * id. Items and selection set for one cell are therefore seen by all cells.
 */
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class DefaultCellValueListServices : ICellValueListServices
    {
        private readonly CellValueSelectionList _list = new CellValueSelectionList();

        public ICellValueSelectionList GetList(ICellBase cell)
        {
            return _list;
        }

        public ICellValueSelectionList GetList(ICellBase cell, IUniformId presentationUniformId)
        {
            return _list;
        }
    }
}
