/*
 * Holds the ordered items offered for a cell value together with the currently selected item.
 * SelectedItemChanged is raised whenever a selection is assigned. The selection is stored apart
 * from the item list, so clearing or replacing items leaves it as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class CellValueSelectionList : ICellValueSelectionList
    {
        private readonly IList<CellValueItem> _list = new List<CellValueItem>();
        private CellValueItem _selectedItem;
        public event EventHandler<EventArgs<CellValueItem>> SelectedItemChanged;

        public bool IsLocked
        {
            get;
            set;
        }

        public void Add(CellValueItem item)
        {
            _list.Add(item);
        }

        public void Add(string displayText, string value)
        {
            Add(new CellValueItem { DisplayText = displayText, Value = value });
        }

        public void AddRange(IEnumerable<CellValueItem> items)
        {
            _list.AddRange(items);
        }

        public void Insert(int index, CellValueItem item)
        {
            _list.Insert(index, item);
        }

        public void Insert(int index, string displayText, string value)
        {
            Insert(index, new CellValueItem { DisplayText = displayText, Value = value });
        }

        public void Clear()
        {
            _list.Clear();
        }

        public IEnumerable<CellValueItem> Items
        {
            get
            {
                // Returns a copy, so callers enumerating it are not affected by later adds,
                // inserts or clears.
                return _list.ToArray();
            }
            set
            {
                // Replaces the contents by clearing the old items before appending the new ones.
                Clear();
                AddRange(value);
            }
        }

        public CellValueItem SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                // No equality or membership check is made. Assigning the same item again still
                // raises the event, and an item that is not in the list is accepted.
                _selectedItem = value;

                // The event is raised only when at least one handler is subscribed.
                if (SelectedItemChanged != null)
                {
                    SelectedItemChanged(this, new EventArgs<CellValueItem>(_selectedItem));
                }
            }
        }
    }
}
