/*
 * Supplies plain ValueNode instances as the root of the built tree.
 */
namespace Sollavo.Etl.Model
{
	public class ModelBuilder : ModelBuilderBase<ValueNode>
	{
		protected override ValueNode CreateNode(ValueNode parent, DataSlotSegment segment)
		{
			return new ValueNode(parent, segment);
		}
	}
}
