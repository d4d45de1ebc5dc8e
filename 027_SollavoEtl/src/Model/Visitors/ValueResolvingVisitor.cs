/*
 * Reads every node's Value, children before parents, so values computed on read are evaluated;
 * results are discarded.
 */
namespace Sollavo.Etl.Model.Visitors
{
	public class ValueResolvingVisitor<TNode> : IValueNodeVisitor<TNode> where TNode : ValueNode
	{
		public string Name { get { return "ValueResolution"; } }

		public void Visit(TNode node)
		{
			foreach (var c in node.Children)
				c.Visit(this);

			var checkValue = node.Value;
			checkValue = null;
		}
	}
}
