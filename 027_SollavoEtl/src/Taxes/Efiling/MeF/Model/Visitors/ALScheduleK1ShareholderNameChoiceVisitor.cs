/*
 * Fills in the business-name path of each Schedule K-1 shareholder. For every ScheduleK1 node
 * found under the visited node, it fetches the PartII and ShareholderName children and gives each
 * its schema element info from the root. When the shareholder name's element comes from a
 * BusinessNameLine1 slot, it walks BusinessData, Name and BusinessNameLine1 below it the same way.
 * The element's value is then copied into that last node. Nodes without a business name keep their
 * PartII and ShareholderName info updates but get no BusinessData path.
 */
using Sollavo.Etl.Model;
using System.Linq;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
    /// <summary>
    /// Copies an AL Schedule K-1 shareholder business name into the BusinessData name choice.
    /// </summary>
    public class ALScheduleK1ShareholderNameChoiceVisitor : IValueNodeVisitor<MefValueNode>
    {
        public string Name
        {
            get
            {
                return "ALScheduleK1ShareholderNameChoiceVisitor";
            }
        }

        /// <summary>
        /// Only this slot is used to find nodes; the others below supply the ids of the schema
        /// elements assigned as NodeInfo.
        /// </summary>
        private static readonly DataSlot ScheduleK1Lookup = DataSlot.Parse("ReturnState/ReturnDataState/ScheduleK1");
        private static readonly DataSlot PartIIElementLookup = DataSlot.Parse("ReturnState/ReturnDataState/ScheduleK1/PartII").ToNonInstanceSlot();
        private static readonly DataSlot ShareholderNameLookup = DataSlot.Parse("ReturnState/ReturnDataState/ScheduleK1/PartII/ShareholderName");
        private static readonly DataSlot BusinessDataElementLookup = DataSlot.Parse("ReturnState/ReturnDataState/ScheduleK1/PartII/ShareholderName/BusinessData").ToNonInstanceSlot();
        private static readonly DataSlot BusinessDataNameElementLookup = DataSlot.Parse("ReturnState/ReturnDataState/ScheduleK1/PartII/ShareholderName/BusinessData/Name").ToNonInstanceSlot();
        private static readonly DataSlot BusinessDataNameLine1ElementLookup = DataSlot.Parse("ReturnState/ReturnDataState/ScheduleK1/PartII/ShareholderName/BusinessData/Name/BusinessNameLine1").ToNonInstanceSlot();

        public void Visit(MefValueNode node)
        {

           System.Collections.Generic.List<MefValueNode> matches = ValueNodeResolver.Resolve<MefValueNode>(node, ScheduleK1Lookup).ToList();
           if (!matches.Any())
            {
                return;
            }

            foreach (var match in matches)
            {
                var partIINode = (MefValueNode)match.GetChild(new DataSlotSegment("PartII"), allowMoreChildren:true);
                // NodeInfo is assigned even when no business name is later copied, so every
                // visited K-1 gets its PartII and ShareholderName schema info.
                partIINode.NodeInfo = node.NodeInfo.Root.GetElement(PartIIElementLookup.Id);

                var shareholderNameNode = (MefValueNode)partIINode.GetChild(new DataSlotSegment("ShareholderName"), allowMoreChildren: true);
                shareholderNameNode.NodeInfo = node.NodeInfo.Root.GetElement(ShareholderNameLookup.Id);

                // The value is copied only when the element's slot ends in BusinessNameLine1;
                // other names, or a missing element, are skipped.
                if (shareholderNameNode.Element != null
                    && shareholderNameNode.Element.Slot.LastSegment.Id.Equals("BusinessNameLine1"))
                {
                    var businessDataNode = (MefValueNode)shareholderNameNode.GetChild(new DataSlotSegment("BusinessData"), allowMoreChildren: true);
                    businessDataNode.NodeInfo = node.NodeInfo.Root.GetElement(BusinessDataElementLookup.Id);

                    var businessDataNameNode = (MefValueNode)businessDataNode.GetChild(new DataSlotSegment("Name"), allowMoreChildren: true);
                    businessDataNameNode.NodeInfo = node.NodeInfo.Root.GetElement(BusinessDataNameElementLookup.Id);

                    var businessNameLine1Node = (MefValueNode)businessDataNameNode.GetChild(new DataSlotSegment("BusinessNameLine1"), allowMoreChildren: true);
                    businessNameLine1Node.NodeInfo = node.NodeInfo.Root.GetElement(BusinessDataNameLine1ElementLookup.Id);

                    // The value is set on the innermost node after each level has its schema info.
                    businessNameLine1Node.Value = shareholderNameNode.Element.Value;
                }
            }
        }

    }
}
