/*
 * Fills in program-generated values and adds the schema-required child elements. Timestamp and
 * ReturnTs get the current time, and MultipleSoftwarePackagesUsed gets false. Visit runs on the
 * children first and then adds, to each node with element info, every schema child whose MinOccurs
 * is above zero. Children added this way are not visited by this same pass.
 */
using Sollavo.Etl.Model;
using Sollavo.Etl.Model.Values;
using System;
using System.Linq;
using Sollavo.Etl.Taxes.Efiling.MeF.Model.Values;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
    public class ElementWithProgramValueDecoratingVisitor :
        ValueFactoryDecoratingVisitorBase<Schema.ElementInfo>
    {
        public ElementWithProgramValueDecoratingVisitor()
        {
            // Both timestamp element names share one factory.
            AddFactory("Timestamp", CreateTimestampValue);
            AddFactory("ReturnTs", CreateTimestampValue);
            AddFactory("MultipleSoftwarePackagesUsed", (n, ei) => ConstDataValue.Create(false, false));
        }

        private static IDataValue CreateTimestampValue(MefValueNode node, Schema.ElementInfo info)
        {
            // DateTimeOffset.Now is read inside the lambda, so the time is taken whenever the
            // value invokes it, not when the factory runs. K appends the local UTC offset, such as
            // +02:00.
            return new DelegateDataValue(() => DateTimeOffset.Now.ToString("yyyy-MM-ddTHH:mm:ssK"), false);
        }

        public override string Name => "DecoratingElementsWithProgramValue";

        public override void Visit(MefValueNode node)
        {
            node.Children.ForEach(c => c.Visit(this));

            var elementInfo = node.ElementInfo;
            if (elementInfo == null)
                return;

            // MinOccurs > 0 picks the required schema children. An element with MinOccurs 0 is
            // never added here.
            var progValues = elementInfo.Elements.Where(ei => ei.MinOccurs > 0);
            progValues.ForEach(ei => AddChild(node, ei, false));
        }
    }
}
