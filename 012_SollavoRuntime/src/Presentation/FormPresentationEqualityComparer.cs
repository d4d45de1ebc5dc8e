/*
 * Treats two form presentations as equal when their names compare equal and their sheets match one
 * by one, in order, under the sheet comparer.
 */
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Runtime.Presentation
{
    public class FormPresentationEqualityComparer : IEqualityComparer<IFormPresentation>
    {
        public static readonly FormPresentationEqualityComparer Default = new FormPresentationEqualityComparer();

        public bool Equals(IFormPresentation left, IFormPresentation right)
        {
            // Only a nonzero Result is taken as a difference; the "Name" label is passed along
            // with the comparison.
            if (left.Name.ChainCompare(right.Name, "Name").Result != 0)
                return false;
            // SequenceEqual also fails when the sheet counts differ or the sheets are in another
            // order.
            if (!left.Sheets.Items.SequenceEqual(right.Sheets.Items, SheetPresentationEqualityComparer.Default))
                return false;
            return true;
        }

        /// <summary>
        /// The hash is built from the sheet count, so two equal presentations hash alike.
        /// </summary>
        public int GetHashCode(IFormPresentation obj)
        { return obj.Sheets.Items.Count(); }
    }
}
