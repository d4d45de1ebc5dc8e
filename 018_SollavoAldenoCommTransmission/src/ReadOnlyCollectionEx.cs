/*
 * Read-only list with helpers that filter its items by runtime type. GetFirstItemOfType returns
 * the first match, or default(J) if there is none, which is null for reference types.
 * GetAllItemsOfType collects every match into a new collection, which is empty when nothing
 * matches. Null items never match, because "is" is false for null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Sollavo.Aldeno.Comm.Transmission
{
    public class ReadOnlyCollectionEx<T>: ReadOnlyCollection<T>
    {
        public ReadOnlyCollectionEx(IList<T> list) : base(list)
        {
        }
        public J GetFirstItemOfType<J>()
        {
            J returnItem = default(J);
            object item;
            foreach (T invItem in Items)
            {
                // Boxing to object lets the "is J" test and cast work when T and J are unrelated
                // generic types.
                item = invItem as object;
                if (item is J)
                {
                    returnItem = (J)item;
                    break;
                }
            }

            return returnItem;
        }
        public ReadOnlyCollectionEx<J> GetAllItemsOfType<J>()
        {
            List<J> itemsFound = new List<J>();
            object item;

            foreach (T invItem in Items)
            {
                item = invItem as object;
                if (item is J)
                {
                    itemsFound.Add((J)item);
                }
            }

            return new ReadOnlyCollectionEx<J>(itemsFound);
        }
    }
}
