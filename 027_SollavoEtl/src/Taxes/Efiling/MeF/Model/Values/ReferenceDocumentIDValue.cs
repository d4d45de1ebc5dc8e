using System.Collections.Generic;
using System.Linq;
using Sollavo.Etl.Model.Values;
using Sollavo.Etl.Model;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Values {
    /// <summary>
    /// Joins the documentId attributes of all nodes selected by a single slot, separated by spaces.
    /// </summary>
    public class ReferenceDocumentIdValue : SelectorValue<MefValueNode> {
        public ReferenceDocumentIdValue(MefValueNode root, DataSlot slotCriteria)
          : base(root, slotCriteria) { }

        /// <summary>
        /// Gets the value. DataValue.Value is of type object.
        /// 
        /// See man page for string.Join(string separator, IEnumerable{string} values)
        ///
        /// Values may be empty if none of the values are present in the node-tree under the root.
        /// If there are multiple nodes with the slot name, the attributes of each are concatinated together.
        /// </summary>
        public override object Value {
            get {
                // Matches without a documentId attribute add nothing, and no matches give an empty
                // string.
                var a = DoQuery().Select(n => n.Value.ToString()).ToArray();
                return string.Join(" ", a);
            }
        }

        private IEnumerable<ValueNode> DoQuery() {
            DoSelection();
            // Selection runs first so that NodeList reflects the current tree before it is
            // projected.
            return NodeList.Select(n => new { ElementNode = n, docidNode = n.Children.Where(a => a.IsAttribute && a.Segment.Id == "documentId").FirstOrDefault() }).Where(a => a.docidNode != null).Select(a => a.docidNode);
        }
    }
}
