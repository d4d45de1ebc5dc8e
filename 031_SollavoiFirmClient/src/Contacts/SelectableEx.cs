/*
 * Lazily yields the items of only those wrappers marked selected, preserving source order.
 */
using Sollavo.Core.Model;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.iFirm.Client.Contacts
{
    internal static class SelectableEx
    {
        public static IEnumerable<T> Selected<T>(this IEnumerable<Selectable<T>> source)
        {
            return source.Where(s => s.IsSelected).Select(s => s.Item);
        }
    }
}
