/*
 * Collects the distinct schema type names used by the nodes and writes each one to the trace log
 * once the whole tree has been walked. A depth counter detects the end of the outermost Visit.
 */
using Sollavo.Core.Diagnostics;
using Sollavo.Etl.Model;
using System;
using System.Collections.Generic;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
    public class TypeCollectionVisitor : IValueNodeVisitor<MefValueNode>
    {
        private static readonly ILog Log = LogFactory.GetCurrentClassLogger();

        /// <summary>
        /// Used as a set, so the values are always null. OrdinalIgnoreCase makes DateType and
        /// datetype count as one name.
        /// </summary>
        private readonly IDictionary<string, object> _types = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private int _nodeCount;

        public string Name => "TypeCollection";

        public void Visit(MefValueNode node)
        {
            _nodeCount++;

            GatherTypeUse(node);

            node.Children.ForEach(n => n.Visit(this));

            _nodeCount--;

            if (_nodeCount == 0)
            {
                ReportUse();
            }
        }

        private void ReportUse()
        {
            foreach (var name in _types.Keys)
            {
                Log.Trace("TypeName: {0}", name);
            }
        }

        /// <summary>
        /// Nodes without NodeInfo, without type info, or with a null or empty type name are
        /// skipped.
        /// </summary>
        private void GatherTypeUse(MefValueNode node)
        {
            if (node.NodeInfo == null)
                return;

            var type = node.NodeInfo.TypeInfo;

            if (type == null)
                return;

            var typeName = type.Name;

            if (string.IsNullOrEmpty(typeName))
                return;

            _types[typeName] = null;
        }
    }
}
