/*
 * Numbers nodes in pre-order from 1, adding one per node. For a root with children A (which holds
 * A1) and B, the ids are root 1, A 2, A1 3, B 4. The counter is never reset, so a second walk
 * continues from where the first ended.
 */
using Sollavo.Etl.Model;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
    public class ValueIdDecorator : IValueNodeVisitor<MefValueNode>
    {
        private int _id;

        public string Name => "ValueIdDecoration";

        public void Visit(MefValueNode node)
        {
            _id++;
            node.ValueId = _id;

            node.Children.ForEach(c => c.Visit(this));
        }
    }
}
