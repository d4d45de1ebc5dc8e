/*
 * Moves focus among sheet elements by their position on screen. The constructor sorts the elements
 * once by Top and then by Left, and every direction method filters that list into visual rows.
 * Elements whose Top values differ by less than fudgeFactor count as one row. Left and right step
 * along the active row and wrap to the previous or next row. Up and down jump to the adjacent row
 * and pick the element with the same Left, or else a neighbour.
 */
using System.Collections.Generic;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using System.Linq;
using System;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class DirectionBasedElementNavigator : FocusBasedNavigatorBase<SheetViewModelElement>
    {
        /// <summary>
        /// Row tolerance in the same units as Top. Every comparison is strict, so Tops of 100 and
        /// 104 share a row, but 100 and 105 do not.
        /// </summary>
        private const int fudgeFactor = 5;
        private readonly List<SheetViewModelElement> _sortedList;

        /// <summary>
        /// The source is enumerated once here, so elements added to it later are never navigable.
        /// Because of the Top-then-Left order, the Last item of an "above" subset and the First
        /// item of a "below" subset are the adjacent rows.
        /// </summary>
        public DirectionBasedElementNavigator(IEnumerable<SheetViewModelElement> navigableItems)
        {
            // We're considering elements to be in the same visual line as long as they're within 5 pixels of each other
            _sortedList = navigableItems.OrderBy(item => item.Top).ThenBy(item => item.Left).ToList();
        }

        protected override SheetViewModelElement GetLeftItem(SheetViewModelElement activeItem)
        {
            // Try on this line
            List<SheetViewModelElement> itemsOnActiveRow = _sortedList.FindAll(item => Math.Abs(item.Top - activeItem.Top) < fudgeFactor && item.Left < activeItem.Left);
            // After sorting by Left, Last is the nearest element to the left. For example, with
            // the active element at Left 50 and row mates at 10 and 30, it returns 30.
            if (itemsOnActiveRow.Any())
            {
                itemsOnActiveRow.Sort((item1, item2) => item1.Left.CompareTo(item2.Left));
                return itemsOnActiveRow.Last();
            }

            // Up one line, if there is one
            List<SheetViewModelElement> itemsAbove = _sortedList.FindAll(item => item.Top < activeItem.Top - fudgeFactor);
            if (!itemsAbove.Any())
            {
                // At the top row there is no wrap, so focus stays where it is.
                return activeItem;
            }

            // This is the largest Top above the active row. Membership in that row is then
            // measured against this one element's Top.
            double previousRow = itemsAbove.Last().Top;
            List<SheetViewModelElement> itemsInPrevRow = itemsAbove.FindAll(item => Math.Abs(item.Top - previousRow) < fudgeFactor);
            itemsInPrevRow.Sort((item1, item2) => item1.Left.CompareTo(item2.Left));
            // The rightmost element of the previous row, so moving left wraps like text. The list
            // always holds at least the anchor element, so Last does not throw.
            SheetViewModelElement next = itemsInPrevRow.Last();
            return next ?? activeItem;
        }

        protected override SheetViewModelElement GetRightItem(SheetViewModelElement activeItem)
        {
            // Try on this line
            List<SheetViewModelElement> itemsOnActiveRow = _sortedList.FindAll(item => Math.Abs(item.Top - activeItem.Top) < fudgeFactor && item.Left > activeItem.Left);
            if (itemsOnActiveRow.Any())
            {
                itemsOnActiveRow.Sort((item1, item2) => item1.Left.CompareTo(item2.Left));
                // The nearest element to the right. With the active element at Left 50 and row
                // mates at 70 and 90, it returns 70.
                return itemsOnActiveRow.First();
            }

            // Down one line, if there is one
            List<SheetViewModelElement> itemsBelow = _sortedList.FindAll(item => item.Top > activeItem.Top + fudgeFactor);
            if (!itemsBelow.Any())
            {
                // At the bottom row there is no wrap, so focus stays put.
                return activeItem;
            }

            // This is the smallest Top below the active row, which makes it the anchor of the next
            // row.
            double nextRow = itemsBelow.First().Top;
            List<SheetViewModelElement> itemsInNextRow = itemsBelow.FindAll(item => Math.Abs(item.Top - nextRow) < fudgeFactor);
            itemsInNextRow.Sort((item1, item2) => item1.Left.CompareTo(item2.Left));
            // The leftmost element of the next row, which mirrors the wrap in GetLeftItem.
            SheetViewModelElement next = itemsInNextRow.First();
            return next ?? activeItem;
        }

        protected override SheetViewModelElement GetUpItem(SheetViewModelElement activeItem)
        {
            List<SheetViewModelElement> itemsAbove = _sortedList.FindAll(item => item.Top < activeItem.Top - fudgeFactor);
            if (!itemsAbove.Any())
            {
                // Unlike left and right, moving up from the top row jumps to the first element in
                // sorted order rather than staying put.
                return _sortedList.First();
            }

            double previousRow = itemsAbove.Last().Top;
            List<SheetViewModelElement> itemsInMyRow = itemsAbove.FindAll(item => Math.Abs(item.Top - previousRow) < fudgeFactor);
            itemsInMyRow.Sort((item1, item2) => item1.Left.CompareTo(item2.Left));

            // This uses exact equality on Left, so elements in a column must share identical Left
            // values to match.
            SheetViewModelElement exact = itemsInMyRow.Find(item => item.Left == activeItem.Left);
            if (exact != null)
            {
                return exact;
            }

            // Without an exact match, moving up prefers the right. With the active element at Left
            // 50 and the row above at 20 and 80, it returns 80.
            SheetViewModelElement firstToTheRight = itemsInMyRow.Find(item => item.Left > activeItem.Left);
            if (firstToTheRight != null)
            {
                return firstToTheRight;
            }

            // This is reached only when no row element is at or right of the active Left. FindLast
            // on the Left-sorted row then gives the closest one to the left.
            SheetViewModelElement firstToTheLeft = itemsInMyRow.FindLast(item => item.Left < activeItem.Left);
            return firstToTheLeft;
        }

        protected override SheetViewModelElement GetDownItem(SheetViewModelElement activeItem)
        {
            List<SheetViewModelElement> itemsBelow = _sortedList.FindAll(item => item.Top > activeItem.Top + fudgeFactor);
            if (!itemsBelow.Any())
            {
                // Moving down from the last row jumps to the final element in sorted order.
                return _sortedList.Last();
            }

            double nextRow = itemsBelow.First().Top;
            List<SheetViewModelElement> itemsInMyRow = itemsBelow.FindAll(item => Math.Abs(item.Top - nextRow) < fudgeFactor);
            itemsInMyRow.Sort((item1, item2) => item1.Left.CompareTo(item2.Left));

            SheetViewModelElement exact = itemsInMyRow.Find(item => item.Left == activeItem.Left);
            if (exact != null)
            {
                return exact;
            }

            // Moving down prefers the left, the opposite of GetUpItem. With the active element at
            // Left 50 and the row below at 20 and 80, it returns 20.
            SheetViewModelElement firstToTheLeft = itemsInMyRow.FindLast(item => item.Left < activeItem.Left);
            if (firstToTheLeft != null)
            {
                return firstToTheLeft;
            }

            SheetViewModelElement firstToTheRight = itemsInMyRow.Find(item => item.Left > activeItem.Left);
            return firstToTheRight;
        }
    }
}
