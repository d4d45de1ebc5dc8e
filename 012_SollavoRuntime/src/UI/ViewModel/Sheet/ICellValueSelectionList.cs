/*
 * Declares an editable list of CellValueItem choices for a cell. It has a selected item that
 * raises SelectedItemChanged and a lock flag. Items can be added singly or as a range, inserted at
 * an index, or cleared.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public interface ICellValueSelectionList
    {
        event EventHandler<EventArgs<CellValueItem>> SelectedItemChanged;
        CellValueItem SelectedItem { get; set; }
        bool IsLocked { get; set; }

        void Add(CellValueItem item);
        void Add(string displayText, string value);

        void Insert(int index, CellValueItem item);
        void Insert(int index, string displayText, string value);
        void AddRange(IEnumerable<CellValueItem> items);
        void Clear();
        IEnumerable<CellValueItem> Items { get; }
    }
}
