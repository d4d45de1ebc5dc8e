/*
 * Reports how many nodes under the root match the slot criteria, running the selection again on
 * every read of Value.
 */
using Sollavo.Etl.Model.Values;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Values {
    public class ReferenceDocumentIdCountValue : SelectorValue<MefValueNode> {
        public ReferenceDocumentIdCountValue(MefValueNode root, DataSlot slotCriteria)
          : base(root, slotCriteria) {
        }
        public override object Value {
            get {
                DoSelection();
                return NodeList.Count;
            }
        }
    }
}
