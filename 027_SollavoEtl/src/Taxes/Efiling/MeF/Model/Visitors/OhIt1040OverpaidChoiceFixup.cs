/*
 * Removes an empty BalanceDue from the first Overpaid group of the IT1040 form when a Refund is
 * also present there. Only the first resolved Overpaid node is checked.
 */
using Sollavo.Etl.Model;
using Sollavo.Etl.Model.Visitors;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
    public class OhIt1040OverpaidChoiceFixup : IValueNodeVisitor<MefValueNode>
    {
        static readonly DataSlot Lookup = DataSlot.Parse("ReturnState/ReturnDataState/FormIT1040/FormDetail/Overpaid");

        public string Name => "OhIt1040OverpaidChoiceFixup";
      
        public void Visit(MefValueNode node)
        {
            var Overpaids = ValueNodeResolver.Resolve<MefValueNode>(node, Lookup);

            if (!Overpaids.Any()) return;

            var overpaid = Overpaids.First();

            // Keys join Id and copy number, so BalanceDue with copy 1 gives BalanceDue1; two
            // non-attribute children with the same key make ToDictionary throw.
            var children = overpaid.Children.Where(c => !c.IsAttribute)
                .ToDictionary(c => c.Slot.LastSegment.Id + c.Slot.LastSegment.Copy.ToString(), c => c);

            var trnsToDelete = new List<ValueNode>();
            
            //if we find Balance1 with BalanceDue is empty and refund exists, we should strip balance1.
            ValueNode node2Process;
            if( ((children.TryGetValue("BalanceDue1", out node2Process) && (node2Process.ValueIsEmpty))) && 
                        children.ContainsKey("Refund1"))
            {
                trnsToDelete.Add(node2Process);
            }

            // Removal runs after the dictionary has been built, so the children enumerated above
            // are not changed while they are read.
            trnsToDelete.ForEach(trn => { overpaid.RemoveChild(trn); });
        }
    }
}
