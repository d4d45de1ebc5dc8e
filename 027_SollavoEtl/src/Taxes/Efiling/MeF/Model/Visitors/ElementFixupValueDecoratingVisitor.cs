/*
 * Replaces the values of selected nodes using factories keyed by non-instance slot id. Children
 * are visited first; then any node with element info whose slot id has a registered factory gets
 * the factory's output as its value. The one registered factory wraps the existing data value of
 * the EmployersUseCd element in upper-case conversion. When SetNodeValue finds no factory, it
 * falls back to the type restriction's default value and reports false if none exists.
 */
using Sollavo.Etl.Model;
using Sollavo.Etl.Model.Converters;
using Sollavo.Etl.Model.Values;
using Sollavo.Etl.Model.Visitors;
using Sollavo.Etl.Taxes.Efiling.MeF.Model.Values;
using Sollavo.Etl.Taxes.Efiling.MeF.Schema;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
    public class ElementFixupValueDecoratingVisitor : ValueFactoryDecoratingVisitorBase<ElementInfo>
    {
        public ElementFixupValueDecoratingVisitor( IEtlSession session, Options options )
        {
            // The key is a non-instance slot id, so every instance of this element uses the
            // factory, which wraps the node's current DataValue.
            AddFactory("Return/ReturnData/IRSW2/EmployersUseGrp/EmployersUseCd",
                       ( n, ei ) => new CaseAdaptingValue(n.DataValue, ConvertCase.Upper));
        }

        public override string Name => "ElementFixupValueDecoratingVisitor";

        public override void Visit( MefValueNode node )
        {
            node.Children.ForEach( c => c.Visit( this ) );
            ElementInfo info = node.ElementInfo;
            if ( info == null )
            {
                return;
            }

            // Visit checks the slot id and then calls SetNodeValue with nodeLookup true, which
            // looks up the same key, so the lookup succeeds on this path.
            if ( FactoryExists(node.Slot.ToNonInstanceSlot().Id) )
            {
                SetNodeValue(node, info, true);
            }
        }

        protected override bool SetNodeValue( MefValueNode node, ElementInfo info, bool nodeLookup = false )
        {
            // With nodeLookup false, the lookup uses the element's Name instead of the slot id.
            var f = nodeLookup ? GetValueFactory(node.Slot.ToNonInstanceSlot().Id) : GetValueFactory(info.Name);
            if ( !f.IsSuccess )
            {
                IDataValue defaultValue = info.TypeInfo.GetDefaultValueBasedOnTypeRestriction();
                if (defaultValue == null)
                {
                    return false;
                }
                node.Value = defaultValue;
                return true;
            }

            var factory = f.Value;
            // A null result leaves the node's value untouched and returns false.
            IDataValue dataValue = factory(node, info);
            if (dataValue == null)
            {
                return false;
            }

            node.Value = dataValue;
            return true;
        }
    }
}
