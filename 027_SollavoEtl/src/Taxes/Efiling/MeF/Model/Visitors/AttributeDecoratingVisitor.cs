using System.Linq;
using Sollavo.Etl.Model;
using Sollavo.Etl.Model.Values;
using Sollavo.Etl.Taxes.Efiling.MeF.Schema;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
    /// <summary>
    /// Gives each element the required attributes the program supplies: a documentId unique in the
    /// return, the return's version, the count of documents, and any fixed or default value the
    /// schema gives. An attribute already set from the data keeps its value.
    /// </summary>
    public class AttributeDecoratingVisitor : ValueFactoryDecoratingVisitorBase<AttributeInfo>
    {
        private int _documentSequence;

        public AttributeDecoratingVisitor(string targetName, IEtlSession session, Options options)
        {
            AddFactory("documentId", (n, ai) => ConstDataValue.Create("DOC" + (++_documentSequence)));
            AddFactory("returnVersion", (n, ai) => ConstDataValue.Create(ai.FixedValue ?? ai.Root.SchemaVersion));
            // Read when written, after pruning has dropped the empty documents.
            AddFactory("documentCnt", (n, ai) => new DelegateDataValue(() => n.Parent.Children.Count(c => !c.IsAttribute), false));
        }

        public override string Name => "AttributeDecorating";

        public override void Visit(MefValueNode node)
        {
            var elementInfo = node.ElementInfo;
            if (elementInfo != null)
            {
                foreach (var ai in elementInfo.Attributes.Where(a => a.Use == ValueUse.Required))
                {
                    if (!FactoryExists(ai.Name) && (ai.FixedValue ?? ai.DefaultValue) != null)
                    {
                        AddFactory(ai.Name, (n, info) => ConstDataValue.Create(info.FixedValue ?? info.DefaultValue));
                    }
                    AddChild(node, ai, false);
                }
            }

            node.Children.Where(c => !c.IsAttribute).ToList().ForEach(c => c.Visit(this));
        }
    }
}
