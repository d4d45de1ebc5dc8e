/*
 * Links attachment references to their documents. For each attachment map entry configured for the
 * target, it finds a root document whose match child equals the entry's value. It then copies that
 * root's documentId into a referenceDocumentId attribute under every node at the entry's element
 * path. It does nothing when the AttachmentMaps option is missing, is not an AttachmentMaps value,
 * or has no entries for this target.
 */
using System;
using System.Linq;
using Sollavo.Etl.Model;
using Sollavo.Etl.Model.Visitors;
using Sollavo.Etl.Taxes.Efiling.MeF.Configuration;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
    public class AttachmentReferenceLinker : IValueNodeVisitor<MefValueNode>
    {
        private readonly IEtlTarget _target;
        private const string OptionName = "AttachmentMaps";
        public AttachmentReferenceLinker(IEtlTarget target)
        {
            _target = target;
        }

        public string Name => "AttachmentReferenceLinker";

        public void Visit(MefValueNode node)
        {
            if (!_target.Options.HasOption(OptionName))
                return;

            var map = _target.Options.Item(OptionName).Value as AttachmentMaps;
            if (map == null)
                return;

            var mapTargets = map.GetAllMapsForTarget(_target.Name);
            if( !mapTargets.Any() )
                return;

            // all the map entries will have the same root element
            var rootSlot = mapTargets.First().DocumentElementRoot;

            // The PackageAttachment TSR might have multiple parts to it, so
            // iterate over each root part to find the correct attachment
            var roots = ValueNodeResolver
                .Resolve<MefValueNode>(node, DataSlot.Parse(rootSlot))
                .ToList();

            if (!roots.Any())
                return;

            foreach (var root in roots)
            {
                if (root.HasChildren)
                {
                    foreach (var mapEntry in mapTargets)
                    {
                        // Check the element value to see if this is the match
                        var matchChildName = mapEntry.DocumentChildMatchName;
                        var matchChild = root.GetChild(new DataSlotSegment(matchChildName));
                        if( matchChild == null )
                            continue;

                        // Case-sensitive comparison of the child's value text with the map entry's
                        // ElementValue.
                        var isMatch =
                            matchChild.Value.ToString().Equals(mapEntry.ElementValue);

                        if (!isMatch)
                            continue;

                        // Resolved from the visited node rather than from root, so when two roots
                        // match entries with the same path, the later root's documentId overwrites
                        // the earlier one.
                        var referenceNode =
                            ValueNodeResolver.Resolve<MefValueNode>(node, DataSlot.Parse(mapEntry.FullElementPath))
                                .ToList();
                        foreach (var referenceParent in referenceNode )
                        {
                            // Fetched with the true flag and used without a null check, unlike
                            // docIdNode; if the root has no documentId, nothing is set.
                            var referenceIdNode = referenceParent.GetChild(new DataSlotSegment("referenceDocumentId"),true);
                            var docIdNode = root.GetChild(new DataSlotSegment("documentId"));
                            if (docIdNode != null)
                            {
                                referenceIdNode.IsAttribute = true;
                                referenceIdNode.DataValue = docIdNode.DataValue;
                            }
                        }

                        // Each root links at most one map entry, because checking stops at the
                        // first match.
                        break;
                    }
                }
            }
        }
    }
}
