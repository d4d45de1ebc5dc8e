/*
 * Lowers every documentCount attribute under CA-Return/CA-ReturnData by the number of documentId
 * attributes under CA-Return/CA-ReturnHeader. It returns at once when no header node is found. If
 * the header count is zero, the filter keeps no attribute and nothing changes. For example, two
 * header documentId attributes turn a documentCount of 7 into 5.
 */
using System.Linq;
using Sollavo.Etl.Model;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
    public class CADocumentCountFixupVisitor : IValueNodeVisitor<MefValueNode>
    {
        private const string CAReturnHeader = "CA-Return/CA-ReturnHeader";
        private const string CAReturnData = "CA-Return/CA-ReturnData";

        public string Name
        {
            get
            {
                return "CADocumentCountFixupVisitor";
            }
        }

        public void Visit(MefValueNode node)
        {
            var headerDocIds = ValueNodeResolver.Resolve<MefValueNode>(node, DataSlot.Parse(CAReturnHeader));
            if (!headerDocIds.Any())
            {
                return;
            }

            // The count takes the direct attribute children named documentId across all resolved
            // header nodes.
            var headerDocIdCount = headerDocIds.Select((MefValueNode form) => form.Children.Where((c) => c.IsAttribute && c.Slot.LastSegment.Id.Equals("documentId")))
                                        .Where(childLookup => childLookup != null).Select(childLookup => childLookup).SelectMany(childLookup => childLookup, (childLookup, child) => child).Count();


            var caReturnDataDocumentCounts = ValueNodeResolver.Resolve<MefValueNode>(node, DataSlot.Parse(CAReturnData));
            // The filter keeps a documentCount only when subtracting the header count would change
            // it, which happens exactly when that count is not zero.
            var toFix =
                caReturnDataDocumentCounts.Select((MefValueNode form) => form.Children.Where((c) => c.IsAttribute && c.Slot.LastSegment.Id.Equals("documentCount")))
                                          .Where(childLookup => childLookup != null)
                                          .Select(childLookup => childLookup)
                                          .SelectMany(childLookup => childLookup, (childLookup, child) => child)
                                          .Select(child => new { child, caReturnDataDocumentCount = (int)child.Value })
                                          .Where(a => a.caReturnDataDocumentCount != (int)a.child.Value - headerDocIdCount)
                                          .Select(a => a.child);

            foreach (var child in toFix)
            {
                // Value is cast to int both here and in the query, so a documentCount that does
                // not hold an int throws.
                child.Value = ((int)child.Value) - headerDocIdCount;
            }
        }
    }
}
