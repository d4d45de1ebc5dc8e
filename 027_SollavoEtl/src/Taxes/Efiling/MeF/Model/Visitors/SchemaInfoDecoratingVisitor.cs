/*
 * Decorates each node with schema info in pre-order. It first looks up an element by the node's
 * slot id with instances removed. If none matches, it looks for an attribute of that name on the
 * parent's element info and marks the node as an attribute. The pre-order is required because the
 * attribute lookup reads the parent's NodeInfo, which is set before the children are visited.
 */
using Sollavo.Etl.Model;
using Sollavo.Etl.Taxes.Efiling.MeF.Model.Values;
using Sollavo.Etl.Taxes.Efiling.MeF.Schema;
using System.Linq;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
    public class SchemaInfoDecoratingVisitor : IValueNodeVisitor<MefValueNode>
    {
        private readonly SchemaInfo _info;

        public SchemaInfoDecoratingVisitor(SchemaInfo info)
        {
            _info = info;
        }

        public string Name => "DecoratingWithTypeInfoFromSchema";

        public void Visit(MefValueNode node)
        {
            // first, assume that the item is an element.
            var slotId = node.Slot.ToNonInstanceSlot().Id;

            // This overwrites any earlier NodeInfo, so a node that matches neither an element nor
            // an attribute ends with null.
            node.NodeInfo = _info.GetElement(slotId);

            // check for attribute
            if (node.NodeInfo == null)
            {
                AssignInfoIfAttribute(node);
            }

            node.Children.ForEach(n => n.Visit(this));
        }

        private static void AssignInfoIfAttribute(MefValueNode node)
        {
            var parent = (MefValueNode)node.Parent;

            // An attribute is found only under a parent resolved to an element. A parent holding
            // attribute info or nothing stops the search.
            var parentElement = parent.NodeInfo as ElementInfo;
            if (parentElement == null)
                return;

            // The name compared is the last slot segment without its instance, and the match
            // against attribute names is exact.
            var attrid = node.Slot.LastSegment.ToNonInstanceSegment().Id;

            var attrInfo = parentElement.Attributes.Where(ai => ai.Name.Equals(attrid)).FirstOrDefault();
            if (attrInfo == null)
            {
                return;
            }

            node.NodeInfo = attrInfo;
            node.IsAttribute = true;
        }
    }
}
