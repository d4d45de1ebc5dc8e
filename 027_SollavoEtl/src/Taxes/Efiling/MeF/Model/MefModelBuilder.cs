/*
 * Builds the MeF value-node tree and turns it into a filing document in two stages.
 * ProcessForEfile builds an ordered set of visitors and runs them in one composite pass over the
 * tree. That set starts with fixed core visitors; extension visitors then either replace a core
 * visitor of the same name in its slot or are appended, and a ValueIdDecorator closes the list.
 * ToXml runs that pass first, then walks the tree again with an XML-writer visitor. The session
 * and target are held in fields between these steps, and once the pass completes it is not run
 * again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using Sollavo.Etl.EtlExtension.Metadata;
using Sollavo.Etl.Model;
using Sollavo.Etl.Model.Visitors;
using Sollavo.Etl.Taxes.Efiling.MeF.Configuration;
using Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors;
using Sollavo.Etl.Taxes.Efiling.MeF.Schema;
using VisitorCacheKeyValuePair = System.Collections.Generic.KeyValuePair<int, Sollavo.Etl.Model.IValueNodeVisitor<Sollavo.Etl.Taxes.Efiling.MeF.Model.MefValueNode>>;
using VisitorCacheDictionary = System.Collections.Generic.Dictionary<int, Sollavo.Etl.Model.IValueNodeVisitor<Sollavo.Etl.Taxes.Efiling.MeF.Model.MefValueNode>>;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model
{
    public class MefModelBuilder: ModelBuilderBase<MefValueNode>
    {
        private IEtlSession _session;
        private IEtlTarget _target;
        /// <summary>
        /// Set after the visitor pass finishes, so later ProcessForEfile calls, including those
        /// made by ToXml, return at once and the session and target of the first call stay in
        /// effect.
        /// </summary>
        private bool _efileProcessingDone;

        public MefModelBuilder(SchemaInfo schemaInfo)
        {
            SchemaInfo = schemaInfo;
        }

        public SchemaInfo SchemaInfo { get; private set; }

        public static MefModelBuilder CreateFromSchemaSet(XmlSchemaSet schemaSet)
        {
            return new MefModelBuilder(SchemaInfo.Create(schemaSet));
        }           

        protected override MefValueNode CreateNode(MefValueNode parent, DataSlotSegment segment)
        {            
            return new MefValueNode(parent, segment);
        }

        public void ProcessForEfile(IEtlSession session, IEtlTarget target)
        {
            if (_efileProcessingDone) return;

            // These fields must be set before the Add*ToConfig calls, which read _session and
            // _target.
            _session = session;
            _target = target;

            // Keys are run positions starting at 1; core visitors take keys 1 to 12, so a first
            // appended extension gets 13 and the closing ValueIdDecorator follows it.
            var config = new VisitorCacheDictionary();

            AddCoreVisitorsToConfig(config);
            AddExtendedVisitorsToConfig(config);

            var visitors = FinalizeVisitorConfig(config);

            var compositeValueNodeVisitor = new CompositeVisitor<MefValueNode>(visitors.ToArray());

            
            Visit(compositeValueNodeVisitor);

            _efileProcessingDone = true;
        }

        /// <summary>
        /// Sorts by key and then adds ValueIdDecorator at Count + 1, placing it after every other
        /// visitor; with twelve core visitors and one appended extension it gets key 14.
        /// </summary>
        private static List<IValueNodeVisitor<MefValueNode>> FinalizeVisitorConfig(IEnumerable<VisitorCacheKeyValuePair> config)
        {
            var sortedVisitors = config.OrderBy(pair => pair.Key);

            var finalVisitors = sortedVisitors.ToDictionary(i => i.Key, i => i.Value);

            finalVisitors.Add( finalVisitors.Count + 1, new ValueIdDecorator());

            // We need to order the final visitor list here
            return finalVisitors.Select(visitor => visitor.Value).ToList();
        }

        /// <summary>
        /// Puts extVisitor in place of the first configured visitor whose Name equals its own
        /// (case-sensitive comparison) and keeps the old key, so the extension runs where the
        /// replaced one did; returns false, changing nothing, when no name matches.
        /// </summary>
        private bool UpdateVisitorConfigVisitor(IDictionary<int, IValueNodeVisitor<MefValueNode>> config, IValueNodeVisitor<MefValueNode> extVisitor)
        {
            var configVisitorOrder = -1;
            var configVisitorName = String.Empty;
            var visitorFound = false;

            foreach (var configVisitor in config.Where(visitor => visitor.Value.Name.Equals(extVisitor.Name)))
            {
                configVisitorOrder = configVisitor.Key;
                configVisitorName = configVisitor.Value.Name;
                visitorFound = true;
                break;
            }

            if (!visitorFound) return false;

            // Remove the old visitor based upon the matching name
            if (!config.Remove(configVisitorOrder)) throw new EtlException(string.Format("Error removing visitor {0}", configVisitorName));

            // Replace the visitor with the extension version
            config.Add(configVisitorOrder, extVisitor);

            return true;
        }

        /// <summary>
        /// Extensions listed under MEF.ALL are handled in the first loop and those naming this
        /// target in the second, so a target extension with the same name as a global one replaces
        /// it again in the same slot.
        /// </summary>
        private void AddExtendedVisitorsToConfig(IDictionary<int, IValueNodeVisitor<MefValueNode>> config)
        {
            var extensions = new PostProcessorExtensionCache();   
            
            extensions.SatisfyImports(_session);

            if (extensions.CustomVisitorFactories == null) return;

            if (!extensions.CustomVisitorFactories.Any()) return;

            foreach(var extVisitor in extensions.CustomVisitorFactories)
            {
                // Look for global extension first then any extension targeted to target by name
                foreach (var etlTargetName in extVisitor.Metadata.VisitorFactoryName.Where(etlTargetName => etlTargetName.Equals(GLOBAL_EXTENSION_TARGET)).Where(etlTargetName => !UpdateVisitorConfigVisitor(config, extVisitor.Value)))
                {
                    // Reached only when the call to UpdateVisitorConfigVisitor inside the Where
                    // predicate found no same-named visitor; the replacement itself happens as a
                    // side effect of that filter.
                    config.Add(config.Count + 1, extVisitor.Value);
                }
            }

            foreach (var extVisitor in extensions.CustomVisitorFactories)
            {
                // Look for global extension first then any extension targeted to target by name
                foreach (var etlTargetName in extVisitor.Metadata.VisitorFactoryName.Where(etlTargetName => etlTargetName.Equals(_target.Name)).Where(etlTargetName => !UpdateVisitorConfigVisitor(config, extVisitor.Value)))
                {
                    // Same rule for entries naming this target: for example, an extension whose
                    // Name matches the visitor at key 6 takes key 6 instead of being appended.
                    config.Add(config.Count + 1, extVisitor.Value);
                }
            }
        }

        /// <summary>
        /// The order of these additions is the order the visitors run in, since keys rise by one
        /// per line.
        /// </summary>
        private void AddCoreVisitorsToConfig(IDictionary<int, IValueNodeVisitor<MefValueNode>> config)
        {
            var order = config.Count + 1;
            config.Add(order, new SchemaInfoDecoratingVisitor(SchemaInfo));
            config.Add(++order, new ElementWithProgramValueDecoratingVisitor());
            config.Add(++order, new Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors.AttributeDecoratingVisitor(_target.Name, _session, _target.Options));
            config.Add(++order, new ElementReplacementValueDecoratingVisitor(_session, _target.Options));
            config.Add(++order, new TypeInfoAdaptingVisitor(_target));
            config.Add(++order, new ChoiceNodeVisitor(_session,_target));
            config.Add(++order, new Irs5472NestedChoiceFixup());
            config.Add(++order, new OhIt1040OverpaidChoiceFixup());
            config.Add(++order, new ElementFixupValueDecoratingVisitor(_session, _target.Options));
            config.Add(++order, new MefPruningVisitor(_target));
            config.Add(++order, new MefElementDefaults());
            config.Add(++order, new AttachmentReferenceLinker(_target));
        }

        public string ToXml(IEtlSession session, IEtlTarget target, XmlWriterSettings settings = null, bool decorateForErrorReporting = false)
        {
            ProcessForEfile(session, target);

            var effectiveSettings = settings ?? new XmlWriterSettings();

            // Overwrites Encoding and ConformanceLevel on the caller's settings object itself,
            // giving UTF-8 output without a byte-order mark.
            effectiveSettings.Encoding = new UTF8Encoding(false);
            effectiveSettings.ConformanceLevel = ConformanceLevel.Document;

            using(var stream = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(stream, effectiveSettings))
                {
                    
                    Visit(new Visitors.MefXmlWriterVisitor(writer, target,decorateForErrorReporting));
                    writer.Flush();                 
                }
                // Read only after the writer has been flushed and disposed, so every written byte
                // is in the stream.
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
        /// <summary>
        /// Factory name that marks an extension as applying to every target; these are matched
        /// before the target's own name.
        /// </summary>
        private static string GLOBAL_EXTENSION_TARGET = "MEF.ALL";
    }
}
