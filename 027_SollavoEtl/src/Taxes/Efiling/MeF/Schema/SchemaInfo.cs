/*
 * Builds an in-memory model of an XML schema set: namespaces, elements, choice groups and named
 * types, each kept in its own index. Create walks every schema in the set with XmlSchemaWalker and
 * a SchemaInfoSchemaProcessor that fills one shared SchemaInfo. SchemaInfoBase gives every node
 * its common fields and a weak link back to the owning SchemaInfo. The Add methods drop duplicates
 * by key and return the stored instance, so callers should keep the return value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Schema;
using Sollavo.Core.Diagnostics;
using Sollavo.Etl.Xml.Schema;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Schema
{
    public class SchemaInfoBase
    {
        /// <summary>
        /// Weak, so nodes do not keep their SchemaInfo alive. Root reads as null when it was never
        /// set or after the SchemaInfo has been collected.
        /// </summary>
        private WeakReference _rootReference;

        public SchemaInfoBase()
        {
            // Every node starts with the shared TypeInfo.Empty instance rather than null.
            TypeInfo = TypeInfo.Empty;
        }

        public string FullName { get; set; }

        public string Name { get; set; }

        public bool IsQualified { get; set; }

        public string Namespace { get; set; }

        public TypeInfo TypeInfo { get; set; }
        
        public string SourceUri { get; set; }

        public int LineNumber { get; set; }
        public int LinePosition { get; set; }

        /// <summary>
        /// NOTE: This is an incomplete property.  The underlying
        /// WeakReference is supposted to be something that can be
        /// shared between SchemaInfo instances.  This was more of
        /// a play area than anything else.  No need to let it go to waste.
        /// </summary>
        public SchemaInfo Root
        {
            get
            {
                return (_rootReference == null) || !_rootReference.IsAlive ? null : (SchemaInfo) _rootReference.Target;
            }
            set
            {
                _rootReference = new WeakReference(value);
            }
        }
    }

    public class SchemaInfo : SchemaInfoBase
    {
        private static readonly ILog Log = LogFactory.GetCurrentClassLogger();
        private readonly IDictionary<int, ChoiceInfo> _choices = new Dictionary<int, ChoiceInfo>();
        /// <summary>
        /// Elements are keyed by FullName and compared case-sensitively, whereas type names are
        /// compared ignoring case.
        /// </summary>
        private readonly IDictionary<string, ElementInfo> _elements = new Dictionary<string, ElementInfo>(StringComparer.Ordinal);
        private readonly IList<NamespaceInfo> _namespaces = new List<NamespaceInfo>();
        private readonly IDictionary<string, TypeInfo> _types = new Dictionary<string, TypeInfo>(StringComparer.OrdinalIgnoreCase);

        public SchemaInfo()
        {
            SchemaVersion = string.Empty;
        }

        public IEnumerable<NamespaceInfo> Namespaces
        {
            get { return _namespaces; }
        }
        public string SchemaVersion { get; set; }

        public IEnumerable<ElementInfo> Elements
        {
            get { return _elements.Values; }
        }

        public NamespaceInfo DefaultNamespace
        {
            // Returns the first namespace flagged default, or null if there is none; Create flags
            // the first schema's namespace.
            get { return _namespaces.Where(nsi => nsi.IsDefault).FirstOrDefault(); }
        }

        public void Add(NamespaceInfo nsInfo)
        {
            // URIs are compared ignoring case. A later entry with the same URI is dropped
            // silently, even when its IsDefault differs.
            var matches = _namespaces.Where(ns => ns.Namespace.Equals(nsInfo.Namespace, StringComparison.OrdinalIgnoreCase));
            if (!matches.Any())
            {
                _namespaces.Add(nsInfo);
            }
        }

        public ElementInfo Add(ElementInfo info)
        {
            // On a duplicate FullName the stored element is returned and the argument is neither
            // stored nor given a Root.
            if (_elements.ContainsKey(info.FullName))
            {
                return GetElement(info.FullName);
            }
            info.Root = this;
            _elements.Add(info.FullName, info);
            return info;
        }

        public ChoiceInfo Add(ChoiceInfo info)
        {
            if (_choices.ContainsKey(info.Id))
            {
                return GetChoice(info.Id);
            }
            _choices.Add(info.Id, info);
            return info;
        }

        public TypeInfo Add(TypeInfo info)
        {
            // Unnamed types are returned as they are, without being indexed or rooted.
            if (string.IsNullOrEmpty(info.Name))
            {
                // Out of memory anonymous type not used elsewhere.
                return info;
            }
            if (_types.ContainsKey(info.Name))
            {
                return GetTypeInfo(info.Name);
            }
            info.Root = this;
            _types.Add(info.Name, info);
            return info;
        }

        public ChoiceInfo GetChoice(int id)
        {
            ChoiceInfo info;
            // The Get methods return null for an unknown key instead of throwing.
            return _choices.TryGetValue(id, out info)? info : null;
        }

        public ElementInfo GetElement(string name)
        {
            ElementInfo info;
            return _elements.TryGetValue(name, out info) ? info : null;
        }

        public TypeInfo GetTypeInfo(string name)
        {
            TypeInfo info;
            return _types.TryGetValue(name, out info) ? info : null;
        }

        public static SchemaInfo Create(XmlSchemaSet schemaSet)
        {
            using (Measure.TimeAndReport(Log, "CreateSchemaInfoFromXmlSchemaSet"))
            {
                var si = new SchemaInfo();
                // A null set gives an empty model whose SchemaVersion is "".
                if (schemaSet == null)
                {
                    return si;
                }

                var topWalker = new XmlSchemaWalker();
                var i = 0;

                // Only the first schema returned by Schemas() is marked default. For example, with
                // three schemas, i becomes 1, 2 and 3, so only the first namespace gets IsDefault
                // true. Each schema is parsed with a new processor filling the same si, and each
                // pass is given the whole set's GlobalElements.
                foreach (var xmlSchema in schemaSet.Schemas().OfType<XmlSchema>())
                {
                    i++;
                    si.Add(new NamespaceInfo(xmlSchema.TargetNamespace, i == 1));
                    topWalker.Parse(xmlSchema, schemaSet.GlobalElements, new SchemaInfoSchemaProcessor(si));
                }
                return si;
            }
        }
    }
}
