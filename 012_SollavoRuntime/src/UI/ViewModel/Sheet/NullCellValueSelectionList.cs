using System;
using System.Collections.Generic;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class NullCellValueSelectionList : ICellValueSelectionList
    {
        public event EventHandler<EventArgs<CellValueItem>> SelectedItemChanged;
        public CellValueItem SelectedItem
        {
            get { return null; }
            set { }
        }
        public bool IsLocked
        {
            get { return false; }
            set { }
        }
        public void Add(CellValueItem item)
        {
        }
        public void Add(string displayText, string value)
        {
        }
        public void Insert(int index, CellValueItem item)
        {
        }
        public void Insert(int index, string displayText, string value)
        {
        }
        public void AddRange(IEnumerable<CellValueItem> items)
        {
        }
        public void Clear()
        {
        }
        public IEnumerable<CellValueItem> Items
        {
            get { return System.Linq.Enumerable.Empty<CellValueItem>(); }
        }

        /// <summary>
        /// Shared instance; since the class keeps no state, one object serves every caller.
        /// </summary>
        public static readonly ICellValueSelectionList Empty = new NullCellValueSelectionList();
    }
}
