using Sollavo.Etl.Model.Visitors;

namespace Sollavo.Etl.Model
{
    /// <summary>
    /// Contravariant in TNode, so a visitor for a base node type can stand in for a derived one.
    /// </summary>
    public interface IValueNodeVisitor<in TNode> where TNode : ValueNode
    {
        /// <summary>
        /// Gets the name of this visitor.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Perform the logic required in the visit/traverse process.
        /// </summary>
        /// <param name="node">The node to visit.</param>
        void Visit(TNode node);
    }
}
