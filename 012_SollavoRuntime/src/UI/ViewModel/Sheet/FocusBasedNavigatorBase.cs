/*
 * Base for navigators that turn a WPF focus direction into the next element to activate.
 * NavigateToElement takes the direction as its one extra argument, casts the current element to T
 * and dispatches through SelectItemForNavigation to an overridable hook for each direction. Each
 * of these hooks throws NotSupportedException until a subclass overrides it. The fallback for a
 * direction outside the handled cases returns null instead.
 */
using System;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using System.Windows.Input;
using System.Diagnostics.CodeAnalysis;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
	public abstract class FocusBasedNavigatorBase<T> : IElementNavigator
		where T : class
	{
		protected virtual SheetViewModelElement SelectItemWhenActiveIsNull(FocusNavigationDirection direction)
		{
			// Runs when the current element is null or is not a T.
			throw new NotSupportedException("Unsupported navigation direction");
		}

		protected virtual SheetViewModelElement GetDefaultItemForActiveItem(T activeItem)
		{
			// Only reached for a direction value outside the eight cases in the switch.
			return null;
		}

		protected virtual SheetViewModelElement GetFirstItem(T activeItem)
		{
			throw new NotSupportedException("Unsupported navigation direction");
		}

		protected virtual SheetViewModelElement GetLastItem(T activeItem)
		{
			throw new NotSupportedException("Unsupported navigation direction");
		}

		protected virtual SheetViewModelElement GetNextItem(T activeItem)
		{
			throw new NotSupportedException("Unsupported navigation direction");
		}

		protected virtual SheetViewModelElement GetPreviousItem(T activeItem)
		{
			throw new NotSupportedException("Unsupported navigation direction");
		}

		protected virtual SheetViewModelElement GetUpItem(T activeItem)
		{
			throw new NotSupportedException("Unsupported navigation direction");
		}

		protected virtual SheetViewModelElement GetDownItem(T activeItem)
		{
			throw new NotSupportedException("Unsupported navigation direction");
		}

		protected virtual SheetViewModelElement GetRightItem(T activeItem)
		{
			throw new NotSupportedException("Unsupported navigation direction");
		}

		protected virtual SheetViewModelElement GetLeftItem(T activeItem)
		{
			throw new NotSupportedException("Unsupported navigation direction");
		}

		protected virtual SheetViewModelElement SelectItemForNavigation(T activeItem, FocusNavigationDirection direction)
		{
			// The as-cast in NavigateToElement gives null for elements of another type, so those
			// elements start from here too, the same as having no active item.
			if (activeItem == null)
				return SelectItemWhenActiveIsNull(direction);

			switch (direction)
			{
				case FocusNavigationDirection.First:
					return GetFirstItem(activeItem);
				case FocusNavigationDirection.Last:
					return GetLastItem(activeItem);
				case FocusNavigationDirection.Next:
					return GetNextItem(activeItem);
				case FocusNavigationDirection.Previous:
					return GetPreviousItem(activeItem);
				case FocusNavigationDirection.Left:
					return GetLeftItem(activeItem);
				case FocusNavigationDirection.Right:
					return GetRightItem(activeItem);
				case FocusNavigationDirection.Up:
					return GetUpItem(activeItem);
				case FocusNavigationDirection.Down:
					return GetDownItem(activeItem);
			}

			return GetDefaultItemForActiveItem(activeItem);
		}

		public SheetViewModelElement NavigateToElement(SheetViewModelElement currentElement, params object[] args)
		{
			// Only exactly one extra argument, the direction, is accepted; a missing or an extra
			// argument throws before any lookup.
			if (args.Length != 1)
			{
				throw new Exception(string.Format("Invalid number of additional parameters passed to the TabNavigator."));
			}

			return SelectItemForNavigation(currentElement as T, (FocusNavigationDirection)args[0]);
		}
	}
}
