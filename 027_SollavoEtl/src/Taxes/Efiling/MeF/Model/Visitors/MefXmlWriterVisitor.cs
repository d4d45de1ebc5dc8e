/*
 * Writes a decorated MefValueNode tree as XML by visiting it recursively. The first node visited
 * becomes the root element and carries every namespace declaration from the schema root. Each node
 * writes its start element, then the optional vid/twl attributes, then its attribute children,
 * then its element children in OutputOrder, then its own value, then its end element. The
 * _defaultNamespace and _rootWritten fields are set once at the root and steer how later nodes are
 * qualified, so an instance serves a single document.
 */
using Sollavo.Etl.Model;
using System.Linq;
using System.Xml;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
    public class MefXmlWriterVisitor : IValueNodeVisitor<MefValueNode>
    {
        private readonly XmlWriter _writer;
        private readonly bool _writeValueId;
        /// <summary>
        /// Set only while writing the root. It stays null if the root has no schema root info or no
        /// namespace marked default.
        /// </summary>
        private Schema.NamespaceInfo _defaultNamespace;
        private bool _rootWritten;
        private IEtlTarget _target;

        public MefXmlWriterVisitor(XmlWriter writer, IEtlTarget target, bool writeValueId = false)
        {
            _writer = writer;
            _writeValueId = writeValueId;
            _target = target;
        }

        public string Name => "MefXmlCreation";

        /// <summary>
        /// Before a default namespace is known, a node is written with its namespace exactly when
        /// it is qualified. After that, a node in the default namespace is written without one, so
        /// it inherits the unprefixed xmlns declaration.
        /// </summary>
        private bool ShouldWriteNamespace(MefValueNode node)
        {
            if (_defaultNamespace == null)
                return node.NodeInfo.IsQualified;

            if (_defaultNamespace.Namespace.Equals(node.NodeInfo.Namespace))
                return false;

            return node.NodeInfo.IsQualified;
        }

        public void Visit(MefValueNode node)
        {
            // The first visited node takes this branch, so it is written with its own namespace
            // regardless of ShouldWriteNamespace.
            if (!_rootWritten)
            {
                WriteRootNamespaces(node);
            }
            else if (ShouldWriteNamespace(node))
            {
                _writer.WriteStartElement(node.Segment.Id, node.NodeInfo.Namespace);
            }
            else
            {
                _writer.WriteStartElement(node.Segment.Id);
            }

            if (!_rootWritten)
            {
                WriteRootNamespaces(node);
            }

            // vid carries the node's ValueId. twl carries the slot of the element's RootOriginal,
            // and it is written only when the node has an element.
            if (_writeValueId)
            {
                _writer.WriteStartAttribute("vid", "http://www.taxvendor.example/efile/mef");
                _writer.WriteValue(node.ValueId);
                _writer.WriteEndAttribute();

                if (node.Element != null)
                {
                    var element = node.Element.RootOriginal;

                    _writer.WriteStartAttribute("twl", "http://www.taxvendor.example/efile/mef");
                    _writer.WriteValue(element.Slot.ToString());
                    _writer.WriteEndAttribute();
                }
            }

            // Attributes must be written before any child element or text, because XmlWriter
            // accepts attributes only right after a start element. Children with empty values are
            // dropped. A child without NodeInfo is never namespace-qualified, because the guard
            // keeps ShouldWriteNamespace from reading its NodeInfo.
            var attributes = node.Children.Cast<MefValueNode>()
                .Where(c => c.IsAttribute)
                .Where(nodeValue => !nodeValue.ValueIsEmpty)
                .Select(nodeValue => new
                {
                    nodeValue,
                    wns = nodeValue.NodeInfo != null && ShouldWriteNamespace(nodeValue)
                })
                .Select(a => new
                {
                    Name = a.nodeValue.Segment.Id,
                    Value = a.nodeValue.Value.ToString(),
                    WriteNamespace = a.wns,
                    Namespace = a.wns ? a.nodeValue.NodeInfo.Namespace : string.Empty
                });

            foreach (var a in attributes)
            {
                if (a.WriteNamespace)
                {
                    _writer.WriteStartAttribute(a.Name, a.Namespace);
                }
                else
                {
                    _writer.WriteStartAttribute(a.Name);
                }

                _writer.WriteValue(a.Value);
                _writer.WriteEndAttribute();
            }

            // Non-attribute children without element info are not written at all. Sorting by
            // OutputOrder, not by the order of the child list, sets the element sequence.
            var nodes = node.Children.Where(c => !c.IsAttribute)
                .Cast<MefValueNode>()
                .Where(n => n.HasElementInfo).OrderBy(n => n.OutputOrder);

            foreach (var e in nodes)
                e.Visit(this);

            // The value is written after the child elements, so a node that has both gets mixed
            // content.
            var value = node.Value;
            if (value != null)
            {
                _writer.WriteValue(value);
            }

            _writer.WriteEndElement();
        }

        /// <summary>
        /// Returns at once after the first call, so repeated calls add no duplicate declarations.
        /// </summary>
        private void WriteRootNamespaces(MefValueNode node)
        {
            if (_rootWritten)
                return;

            var ns = node.NodeInfo.Namespace;
            _writer.WriteStartElement(node.Segment.Id, ns);

            var root = node.NodeInfo.Root;
            if (root != null)
            {
                _defaultNamespace = root.Namespaces
                    .Where(ni => ni.IsDefault)
                    .FirstOrDefault();

                foreach (var n in root.Namespaces)
                {
                    if (n.IsDefault)
                    {
                        // A default namespace is declared twice: once unprefixed and once under
                        // its prefix.
                        _writer.WriteAttributeString("xmlns", string.Empty, null, n.Namespace);
                    }
                    _writer.WriteAttributeString("xmlns", n.Prefix, null, n.Namespace);
                }
            }

            // Declares the sfsmef prefix for the namespace that the vid and twl attributes use.
            _writer.WriteAttributeString("xmlns", "sfsmef", null, "http://www.taxvendor.example/efile/mef");

            _rootWritten = true;
        }
    }
}
