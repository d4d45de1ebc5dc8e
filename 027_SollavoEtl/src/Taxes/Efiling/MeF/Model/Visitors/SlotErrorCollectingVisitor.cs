/*
 * Replaces raw ETL errors with errors located in the value tree. Visit caches every node by
 * ValueId during a depth-counted walk. When the outermost call returns, each error that references
 * a known ValueId is wrapped in a chain of slot references. Every other error is passed on
 * unchanged, and all results go into the caller's list in their original order.
 */
using Sollavo.Etl.Model;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors
{
    public class SlotErrorCollectingVisitor : IValueNodeVisitor<MefValueNode>
    {
        private readonly IEnumerable<IEtlError> _errors;
        private readonly IList<IEtlError> _mappedErrors;
        private int _nodeCount;
        private readonly IDictionary<int, MefValueNode> _nodeLookup = new Dictionary<int, MefValueNode>();

        public SlotErrorCollectingVisitor(IEnumerable<IEtlError> errors, IList<IEtlError> mappedErrors)
        {
            _mappedErrors = mappedErrors;

            // The errors are copied into a list here, so the source sequence is enumerated once,
            // at construction.
            _errors = errors.ToList();
        }

        public string Name { get => "SlotErrorCollectingVisitor"; }

        public void Visit(MefValueNode node)
        {
            _nodeCount++;
            CacheNode(node);

            node.Children.ForEach(n => n.Visit(this));

            _nodeCount--;

            if (_nodeCount == 0)
            {
                GenerateErrors();
            }
        }

        private void GenerateErrors()
        {
            foreach (var e in _errors)
            {
                var mapped = e;

                MefValueNode node;

                // Only value-id references whose id belongs to a visited node are mapped. The rest
                // are added as they are.
                if (e.Reference is IValueIdErrorReference slotReference
                  && _nodeLookup.TryGetValue(slotReference.ValueId, out node))
                {
                    mapped = CreateErrorStack(node, e);
                }

                _mappedErrors.Add(mapped);
            }
        }

        /// <summary>
        /// Expects node.NodeInfo to be set. The details are added to the original error object
        /// itself, and the innermost new error references node.Slot. For an Element chain E0→E1→E2
        /// through Original, the stack reversed yields E0, E1, E2. Aggregate wraps in that order,
        /// so the outermost error references E2's slot, the deepest original.
        /// </summary>
        private static IEtlError CreateErrorStack(MefValueNode node, IEtlError innerError)
        {
            var stack = new Stack<DataSlot>();
            for (IDataElement n = node.Element; n != null; n = n.Original)
            {
                stack.Push(n.Slot);
            }

            innerError.AddDetail("Source", node.NodeInfo.SourceUri);
            innerError.AddDetail("XPath", node.NodeInfo.FullName);

            var error = new EtlError(innerError.Error, innerError.Level, new DataSlotErrorReference(node.Slot),
                innerError);

            return stack.Reverse().Aggregate(error,
                (cerror, ds) => new EtlError(cerror.Error, cerror.Level, new DataSlotErrorReference(ds), cerror));
        }

        private void CacheNode(MefValueNode node)
        {
            // Dictionary.Add throws on a repeated ValueId, so each node needs a distinct id, such
            // as those ValueIdDecorator assigns.
            _nodeLookup.Add(node.ValueId, node);
        }
    }
}
