using System.Collections.Generic;
using System.Linq;
using Sollavo.Etl.Model;
using Sollavo.Etl.Model.Values;
using Sollavo.Etl.Model.Visitors;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Values {
    /// <summary>
    /// Joins the documentId attributes of every node that matches any of several slots, or whose
    /// element's document name equals a slot id.
    /// </summary>
    public class ReferenceDocumentIdValueIsOneOf : IDataValue {
        private readonly MefValueNode _root;
        private readonly IList<DataSlotSegment> _slots;
        private readonly IList<MefValueNode> _nodeList = new List<MefValueNode>();

        public ReferenceDocumentIdValueIsOneOf(MefValueNode root, IEnumerable<DataSlot> slots) {
            _root = root;
            // Only the first segment of each slot, stripped of its instance, takes part in
            // matching, so an indexed slot such as Foo[2] matches every Foo node.
            _slots = slots.Select(s => s.Segments.First().ToNonInstanceSegment()).ToList();
        }

        /// <summary>
        /// Gets the value. DataValue.Value is of type object.
        /// 
        /// See man page for string.Join(string separator, IEnumerable{string} values)
        ///
        /// Values may be empty if none of the values are present in the node-tree under the root.
        /// If there are multiple nodes with the slot name, the attributes of each are concatinated together.
        /// </summary>
        public object Value {
            get {
                // An empty selection yields an empty string, not null; two matches with ids "A"
                // and "B" give "A B".
                var a = DoQuery().Select(n => n.Value.ToString()).ToArray();
                return string.Join(" ", a);
            }
        }

        /// <summary>
        /// Each call re-walks the tree from the root, as does each read of Value.
        /// </summary>
        public bool IsEmpty => !DoQuery().Any();

        private IEnumerable<ValueNode> DoQuery() {
            DoSelection();
            // Nodes without a documentId attribute are dropped, so the result can be shorter than
            // the selection.
            return _nodeList.Select(n => new { ElementNode = n, docidNode = n.Children.Where(a => a.IsAttribute && a.Segment.Id == "documentId").FirstOrDefault() }).Where(a => a.docidNode != null).Select(a => a.docidNode);
        }

        private bool SelectorMethod(ValueNode node) {
            var seg = node.Segment.ToNonInstanceSegment();
            var documentName = string.Empty;
            var mefNode = node as MefValueNode;
            if (mefNode != null &&
                mefNode.ElementInfo != null &&
                !string.IsNullOrEmpty(mefNode.ElementInfo.DocumentName)) documentName = mefNode.ElementInfo.DocumentName;
            // The document-name test is a second route; a node matches if either its segment or
            // its document name matches.
            return _slots.Contains(seg) || (!string.IsNullOrEmpty(documentName) && _slots.Any(s => s.Id == documentName));
        }

        private void DoSelection() {
            // The list is shared across calls, so it must be cleared before each walk or matches
            // would build up.
            _nodeList.Clear();
            var visitor = new SelectingVisitor<MefValueNode>(_nodeList, SelectorMethod);
            visitor.Visit(_root);
        }
    }
}
