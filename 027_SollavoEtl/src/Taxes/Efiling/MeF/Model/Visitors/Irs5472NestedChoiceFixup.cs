using Sollavo.Etl.Model;
using Sollavo.Etl.Model.Visitors;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
    /// <summary>
    /// On each IRS5472 form, removes an empty monthly-average element when both the beginning and
    /// the ending balance choices are present, so only one branch of the choice is written.
    /// </summary>
    public class Irs5472NestedChoiceFixup : IValueNodeVisitor<MefValueNode>
    {
        public string Name => "Irs5472NestedChoiceFixup";

        public void Visit(MefValueNode node)
        {
            // Each matching form is handled on its own, so one return can hold several forms.
            var returns = ValueNodeResolver.Resolve<MefValueNode>(node, DataSlot.Parse("Return/ReturnData/IRS5472"));

            if (!returns.Any()) return;

            foreach (var form in returns)
            {
                // Attributes are left out so only element children are checked for the choice.
                var children = form.Children.Where(c => !c.IsAttribute).ToList();
                var trnsToDelete = new List<ValueNode>();

                // Monthly average
                var node2Process = children.Find(item => item.Slot.LastSegment.Id == "AmtLoanedMonthlyAverage");

                if (node2Process != null && node2Process.ValueIsEmpty)
                {
                    // if one of the next four is not zero, the second part is empty zero not passing
                    if(children.Exists(c => c.Slot.LastSegment.Id == "AmtLoanedBginningBalance") ||
                        children.Exists(c => c.Slot.LastSegment.Id == "AmtLoanedBginningBal50000Less"))
                    {
                        if (children.Exists(c => c.Slot.LastSegment.Id == "AmtLoanedEndingBalance") ||
                            children.Exists(c => c.Slot.LastSegment.Id == "AmtLoanedEndingBal50000Less"))
                        {
                            // we should delete part2 of the choice as well
                            trnsToDelete.Add(node2Process);
                        }
                    }
                }

                node2Process = children.Find(item => item.Slot.LastSegment.Id == "AmtBorrowedMonthlyAverage");
                if(node2Process != null && node2Process.ValueIsEmpty)
                {
                    // if one of the next four is not zero, the second part is empty zero not passing
                    if (children.Exists(c => c.Slot.LastSegment.Id == "AmtBorrowedBeginningBalance") ||
                        children.Exists(c => c.Slot.LastSegment.Id == "AmtBorrowedBegngBal50000Less"))
                    {
                        if (children.Exists(c => c.Slot.LastSegment.Id == "AmtBorrowedEndingBalance") ||
                            children.Exists(c => c.Slot.LastSegment.Id == "AmtBorrowedEndingBal50000Less"))
                        {
                            // we should delete part2 of the choice as well
                            trnsToDelete.Add(node2Process);
                        }
                    }
                }

                // Removal is done after the checks so the child list is not changed while it is
                // being searched.
                trnsToDelete.ForEach(trn => { form.RemoveChild(trn); });
            }
        }
    }
}
