/*
 * A navigator that precomputes, for each selected item, its previous and next neighbours in sorted
 * order. It answers First, Last, Next and Previous from that table, while other directions still
 * throw from the base. The table is built once in the constructor, so later changes to the source
 * are not reflected. Items are matched by reference, and the element getter turns the chosen item
 * into the returned sheet element.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using System;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
	//Workhorse implementation of IElementNavigator which eventually should be extended to the entire SheetElement domain
	public abstract class PrevNextLookupElementNavigator<T> : FocusBasedNavigatorBase<T>
		where T : class
	{
		protected PrevNextLookupElementNavigator(IEnumerable<T> navigableItems, Func<T, SheetViewModelElement> elementGetter, Func<T, bool> itemSelector, Func<IEnumerable<T>, IEnumerable<T>> itemSorter)
		{
			_elementGetter = elementGetter;
			_itemSorter = itemSorter;
			_itemSelector = itemSelector;

			// Runs after the delegates are stored, because CreateLookup uses the selector and the
			// sorter.
			CreateLookup(navigableItems);
		}

		private void CreateLookup(IEnumerable<T> navigableItems)
		{
			_prevNextLookup.Clear();

			//Note this needs to be sorted before we take First, Last...
			var sortedList = _itemSorter(navigableItems.Where(_itemSelector)).ToList();

			_first = sortedList.FirstOrDefault();
			_last = sortedList.LastOrDefault();

			// Indexes items by position so that neighbours are found at index ± 1; with sorted A,
			// B, C, A maps to (null, B), B maps to (A, C) and C maps to (B, null).
			var itemsDictionary = sortedList
				.Select((value, index) => new { Value = value, Index = index })
				.ToDictionary(t => t.Index, t => t.Value);

			foreach (var item in itemsDictionary)
			{
				var index = item.Key;

				T prevItem;
				T nextItem;

				itemsDictionary.TryGetValue(index - 1, out prevItem);
				itemsDictionary.TryGetValue(index + 1, out nextItem);

				// Add throws if the same reference appears twice in the sorted list.
				_prevNextLookup.Add(item.Value, Tuple.Create(prevItem, nextItem));
			}
		}

		protected override SheetViewModelElement SelectItemWhenActiveIsNull(FocusNavigationDirection direction)
		{
			switch (direction)
			{
				case FocusNavigationDirection.Next:
				case FocusNavigationDirection.First:
					// When nothing was selected, _first is null, and that null is passed to the
					// getter as it is.
					return _elementGetter(_first);
				case FocusNavigationDirection.Previous:
				case FocusNavigationDirection.Last:
					return _elementGetter(_last);
				default:
					throw new Exception("Unable to navigate to the Prev element without first knowing the activeItem");
			}
		}

		protected override SheetViewModelElement GetFirstItem(T activeItem)
		{
			return  _elementGetter(_first ?? activeItem);
		}

		protected override SheetViewModelElement GetLastItem(T activeItem)
		{
			return  _elementGetter(_last ?? activeItem);
		}

		protected override SheetViewModelElement GetNextItem(T activeItem)
		{
			return GetNextOrPrev(activeItem, FocusNavigationDirection.Next);
		}

		protected override SheetViewModelElement GetPreviousItem(T activeItem)
		{
			return GetNextOrPrev(activeItem, FocusNavigationDirection.Previous);
		}

		private SheetViewModelElement GetNextOrPrev(T activeItem, FocusNavigationDirection direction)
		{
			Tuple<T, T> prevNextItems;

			// An active item that is not in the lookup stays where it is.
			if (!_prevNextLookup.TryGetValue(activeItem, out prevNextItems))
				return _elementGetter(activeItem);
			
			if (direction == FocusNavigationDirection.Previous)
				return _elementGetter(prevNextItems.Item1 ?? _first);

			return _elementGetter(prevNextItems.Item2 ?? _last);
		}

		private T _first;
		private T _last;

		//Tuple.Item1 is prev, Tuple.Item2 is next
		private readonly Dictionary<T, Tuple<T, T>> _prevNextLookup = new Dictionary<T, Tuple<T, T>>(ReferenceEqualityComparer<T>.Default);

		private readonly Func<T, SheetViewModelElement> _elementGetter;
		private readonly Func<T, bool> _itemSelector;
		private readonly Func<IEnumerable<T>, IEnumerable<T>> _itemSorter;
	}
}
