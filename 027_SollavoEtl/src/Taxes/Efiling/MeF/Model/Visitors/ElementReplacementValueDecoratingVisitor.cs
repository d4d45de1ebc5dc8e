/*
 * Gives the Return/ReturnHeader/SoftwareId node its value from the session options, falling back
 * to the default software id, after the node's children have been visited.
 */
using Sollavo.Etl.Model;
using Sollavo.Etl.Model.Values;
using Sollavo.Etl.Taxes.Efiling.MeF.Model.Values;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
    public class ElementReplacementValueDecoratingVisitor :
        ValueFactoryDecoratingVisitorBase<Schema.ElementInfo>
    {
        public ElementReplacementValueDecoratingVisitor(IEtlSession session, Options options)
        {
            // The factory is keyed by slot path, so only a node whose slot id equals this path
            // gets the option-based value.
            AddFactory("Return/ReturnHeader/SoftwareId",
                (n, ei) => new OptionBasedValue<string>(session,
                    options,
                    MefConstants.SoftwareIdOptionName,
                    MefConstants.DefaultSoftwareId));
        }

        public override string Name => "ElementValueReplacement";

        public override void Visit(MefValueNode node)
        {
            node.Children.ForEach(c => c.Visit(this));

            var ei = node.ElementInfo;
            if (ei == null)
                return;

            // Nodes without element info are skipped before this lookup, so a matching path that
            // carries no schema element is left untouched.
            if (FactoryExists(node.Slot.Id))
            {
                SetNodeValue(node, ei, true);
            }
        }
    }
}
