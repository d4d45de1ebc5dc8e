/*
 * Builds and caches the selection lists shown for sheet cells. When a presentation id matches a
 * drop table, one list per drop table is created on first use and refilled from the table's source
 * on every request. Choosing an item in that list writes the item's value into the drop table's
 * destination cell. In all other cases the cell gets its own list, keyed by its id relative to the
 * form instance, created empty on first request and then returned unchanged. Both caches last as
 * long as the service instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Calculation.Values.Tables;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Structure.Forms.Client;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class CellValueListServices : ICellValueListServices
    {
        /// <summary>
        /// One list per drop table, reused across calls so the selection handler is attached only
        /// once.
        /// </summary>
        private readonly Dictionary<DropTable, ICellValueSelectionList> _dropTableLists = new Dictionary<DropTable, ICellValueSelectionList>();
        /// <summary>
        /// Snapshot taken in the constructor; drop tables the provider reports later are not seen.
        /// </summary>
        private readonly List<DropTable> _dropTables = new List<DropTable>();
        private readonly IForm _form;
        /// <summary>
        /// Per-cell lists for cells with no drop table, keyed by the cell id made relative at the
        /// form-instance axis.
        /// </summary>
        private readonly Dictionary<Core.UniformId.IUniformId, ICellValueSelectionList> _modifiedLists = new Dictionary<Core.UniformId.IUniformId, ICellValueSelectionList>();

        public CellValueListServices(IForm form, IDropTableProvider dropTableProvider)
        {
            _dropTables = dropTableProvider.DropTables.ToList();
            _form = form;
        }


		public ICellValueSelectionList GetList(ICellBase cell)
		{
			return GetUserModifiedList(cell);
		}

        
		public ICellValueSelectionList GetList(ICellBase cell, Core.UniformId.IUniformId presentationUniformId)
        {
            if (presentationUniformId == null)
            {
                return GetUserModifiedList(cell);
            }

            var portablePresentationUniformId = presentationUniformId.CreatePortableId();
            // Matches only on the bound item's own segment and its parent's segment, so any
            // ancestry above the parent does not affect the match.
            var droptable = _dropTables.FirstOrDefault(dt => dt.BoundItem.Segment.IsEqualTo(portablePresentationUniformId.Segment) &&
			                                                 dt.BoundItem.Parent.Segment.IsEqualTo(portablePresentationUniformId.Parent.Segment));

            if (droptable == null)
            {
                return GetUserModifiedList(cell);
            }

            ICellValueSelectionList list;

            // On first use the list is created, cached and wired up; on later calls it is cleared
            // so the refill below does not duplicate items.
            if (!_dropTableLists.TryGetValue(droptable, out list))
            {
                list = new CellValueSelectionList
                {
                    IsLocked = droptable.LimitToList
                };

                _dropTableLists.Add(droptable, list);

                // The destination cell is looked up once and captured by the handler; if it is
                // missing, selections write nothing.
                var destinationCell = _form.GetCellByName(droptable.Destination);
                list.SelectedItemChanged += (s, e) =>
                {
                    if (destinationCell != null && e.Data != null)
                    {
                        destinationCell.Value = e.Data.Value;
                    }
                };
            }
            else
            {
                list.Clear();
            }

            // Deferred query, so Convert.ToInt32 runs each time the columns are enumerated, once
            // per row; a non-numeric entry throws FormatException.
            var columns = droptable.DisplayColumns.Select(x => Convert.ToInt32(x));
            // A blank ReturnColumn means column 1; "3" gives column 3.
            var returnColumn = string.IsNullOrWhiteSpace(droptable.ReturnColumn) ? 1 : Convert.ToInt32(droptable.ReturnColumn);

            var table = _form.GetTable(droptable.Source);

            if (table != null)
            {
                var droptableItems = CreateItemsFromTable(table, columns, returnColumn);
                // Rows whose joined display text is empty or whitespace are left out.
                list.AddRange(droptableItems.Where(x => !string.IsNullOrWhiteSpace(x.DisplayText)));
            }

            // The blank entry is added only when the table yielded at least one row, and only if
            // no "(blank)" entry exists in any letter case.
            if (list.Items.Any() && droptable.IncludeBlank)
            {
                if (!list.Items.Any(x => x.DisplayText.EqualsIgnoreCase("(blank)"))) 
                {
                    // Picking the blank entry stores an empty string in the destination cell.
                    list.Add("(blank)", string.Empty);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns null for a null cell or a cell without an id; otherwise it always returns the
        /// same list for the same key.
        /// </summary>
        private ICellValueSelectionList GetUserModifiedList(ICellBase cell)
        {
            if (cell == null)
            {
                return null;
            }

            var fullId = cell.UniformId;
            if (fullId == null)
            {
                return null;
            }

            var key = fullId.CreateRelativeId(Sollavo.Runtime.Structure.Forms.Common.FormsetUniformIdAxis.FormInstance);

            ICellValueSelectionList list;

            if (!_modifiedLists.TryGetValue(key, out list))
            {
                list = new CellValueSelectionList();
                _modifiedLists.Add(key, list);
            }

            return list;
        }

		private static IEnumerable<CellValueItem> CreateItemsFromTable(ITable table, IEnumerable<int> displayCols, int returnCol)
		{
		    // With no display columns given, every column from 1 to NumCols is shown; for NumCols
		    // 3 that is 1, 2, 3.
		    if ((displayCols == null) || !displayCols.Any())
            {
                var lst = new List<int>();
                for (var i = 1; i <= table.NumCols; ++i)
                {
                    lst.Add(i);
                }

                displayCols = lst;
            } 
            
            // Rows and columns are 1-based, and every row becomes one item.
            for (var lr = 1; lr <= table.NumRows; ++lr)
            {
                var item = new CellValueItem();
                var text = new List<string>();

                foreach (var i in displayCols)
                {
                    text.Add((table.GetElement(lr, i).Value).AsString);
                }

                // Cells are joined with two spaces, so "A" and "B" give "A  B".
                var displayText = string.Join("  ", text);
                item.DisplayText = displayText;
                // The stored value is always taken from the return column, even when that column
                // is not displayed.
                item.Value = (table.GetElement(lr, returnCol).Value).AsString;

                // Iterator: rows are read only while the caller enumerates, here during AddRange.
                yield return item;
            }
		}
	}
}
