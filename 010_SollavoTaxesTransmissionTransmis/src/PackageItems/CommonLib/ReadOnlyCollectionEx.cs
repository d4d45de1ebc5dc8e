using System.Collections.Generic;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.CommonLib
{
    /// <summary>
    /// Read only collection that can search its items by type.
    /// </summary>
    public class ReadOnlyCollectionEx<T> : System.Collections.ObjectModel.ReadOnlyCollection<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReadOnlyCollectionEx{T}"/> class.
        /// </summary>
        /// <param name="list">The list.</param>
        public ReadOnlyCollectionEx(IList<T> list) : base(list)
        {
        }

        /// <summary>
        /// Searches the first item in the collection for the requested type
        /// </summary>
        /// <typeparam name="J">Type to search for</typeparam>
        /// <returns>First item of the requested type. Null if no items of requested type exist</returns>
        public J GetFirstItemOfType<J>()
        {
            J itemToReturn = default(J);
            // Items is the wrapped list, so the search follows the list's own order.
            foreach (T item in Items)
            {
                object tempItem = item;
                // The value is boxed to object first, because "is J" cannot be applied to an
                // unconstrained T directly.
                if (tempItem is J)
                {
                    itemToReturn = (J)tempItem;
                    break;
                }
            }
            // When nothing matches, the result is default(J), which is null for reference types
            // and zero or empty for value types.
            return itemToReturn;
        }

        /// <summary>
        /// Searches all items in the collection for the requested type
        /// </summary>
        /// <typeparam name="J">Type to search for</typeparam>
        /// <returns>A read only collection of the items of the requested type</returns>
        public ReadOnlyCollectionEx<J> GetAllItemsOfType<J>()
        {
            List<J> itemsToReturn = new List<J>();

            foreach (T item in Items)
            {
                object tempItem = item;
                if (tempItem is J)
                {
                    itemsToReturn.Add((J)tempItem);
                }
            }

            // The result is a new list holding the matches in their original order; it may be
            // empty, but it is never null.
            return new ReadOnlyCollectionEx<J>(itemsToReturn);
        }
    }
}
