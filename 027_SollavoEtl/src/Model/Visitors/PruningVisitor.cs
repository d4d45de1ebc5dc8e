using System.Linq;

namespace Sollavo.Etl.Model.Visitors
{
	/// <summary>
	/// Removes ValueNodes in ValueModel that have no need to be processed.
	/// </summary>
	public class PruningVisitor<TNode> : IValueNodeVisitor<TNode> where TNode : ValueNode
	{
		public virtual string Name { get { return "ValuePruning"; } }
		/// <summary>
		/// Children are visited first so removal cascades: a parent left empty by pruning can
		/// itself be pruned.
		/// </summary>
		public virtual void Visit(TNode node)
		{
			node.Children.ForEach(n => n.Visit(this));

			var removalList = node.Children.Where(CanRemoveNode).ToList();

			removalList.ForEach(n => node.RemoveChild(n));
		}

		private static bool CanRemoveNode(ValueNode node)
		{
			// Removable only when it is a leaf, not required and holding an empty value.
			return !node.HasChildren && !node.IsRequired && node.ValueIsEmpty;
		}
	}
}
