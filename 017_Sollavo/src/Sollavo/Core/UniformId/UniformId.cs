/*
 * Builds hierarchical ids as a chain of nodes, each holding its parent and one axis-tagged
 * segment, so an id such as Root/Container/Data is the Data node whose Parent leads back to the
 * root. FromRawVariant rebuilds such a chain from the flat list written by the ToRawVariant
 * extension, finding each segment's axis by the number stored beside it. Equality, ordering and
 * string forms are delegated to UniformIdExtensions, so ids are compared by structure rather than
 * by reference.
 */
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Core.UniformId
{
    public class UniformId : IUniformId
    {
        /// <summary>
        /// Null for a root node; every other node reaches the root by following Parent.
        /// </summary>
        private readonly IUniformId _parent;
        private readonly IUniformIdSegment _segment;

        /// <summary>
        /// Both constructors store a new PortableIdSegment rather than keeping the caller's segment
        /// object.
        /// </summary>
        public UniformId(IUniformId parent, UniformIdAxis axis, object obj)
        {
            _parent = parent;
            _segment = new PortableIdSegment(axis, obj);
        }

        public UniformId(IUniformId parent, IUniformIdSegment segment)
        {
            _parent = parent;
            _segment = new PortableIdSegment(segment);
        }

        #region Axis values

        /// <summary>
        /// Shared axis instances; IsEqualTo and GetParentId compare axes with ==, so ids are built
        /// from these fields rather than from equivalent new axes.
        /// </summary>
        public static UniformIdAxis RelativeUniformIdAxis = new RelativeUniformIdAxis();
        public static UniformIdAxis SimpleRootUniformIdAxis = new UniformIdAxisNull(1, "Root");
        public static UniformIdAxis SimpleDataUniformIdAxis = new UniformIdAxisString(3, "Data", "Name");
        public static UniformIdAxis SimpleContainerUniformIdAxis = new UniformIdAxisString(2, "Container", "Name");
        public static UniformIdAxis ArgumentUniformIdAxis = new UniformIdAxisString(4, "Argument", "Name");

        #endregion

        public static IUniformId FromRawVariant<TValue>(TValue value)
        {
            return FromRawVariant(value, null);
        }

        /// <summary>
        /// The raw form is a list ordered root first, each element an enhanced value whose Value is
        /// the axis-specific raw value and whose ExtraData is the axis number; an empty list
        /// returns null.
        /// </summary>
        public static IUniformId FromRawVariant<TValue>(TValue value, IUniformId context)
        {
            IEnumerable<TValue> valueList = ValueProxy<TValue>.ActualValue<IEnumerable<TValue>>(value);
            IUniformId parent = null;
            foreach (var v in valueList)
            {
                EnhancedValue<TValue> enhValue = ValueProxy<TValue>.ActualValue<EnhancedValue<TValue>>(v);
                var id = ValueProxy<TValue>.ActualValue<int>(enhValue.ExtraData);
                UniformIdAxis axis = UniformIdAxis.FindById(id);

                // Each new node becomes the child of the previous one, so a Container element
                // followed by a Data element yields the Data node with the Container node as its
                // Parent.
                parent = new UniformId(parent, axis, axis.FromRawVariant(enhValue.Value));
            }
            return parent;
        }

        /// <summary>
        /// A one-segment root id on the Argument axis holding the name.
        /// </summary>
        public static IUniformId CreateArgumentUniformId(string argumentName)
        {
            return new UniformId(null, ArgumentUniformIdAxis, argumentName);
        }

        public IUniformId Parent
        {
            get { return _parent; }
        }

        public IUniformIdSegment Segment
        {
            get { return _segment; }
        }

        /// <summary>
        /// The new id keeps this node as its Parent, and the constructor rewraps the segment.
        /// </summary>
        public IUniformId CreateChildId(IUniformIdSegment segment)
        {
            return new UniformId(this, segment);
        }

        public bool Equals(IUniformId other)
        {
            return this.IsEqualTo(other);
        }

        public int CompareTo(IUniformId other)
        {
            return UniformIdExtensions.CompareTo(this, other);
        }

        private static readonly IComparer<IUniformId> _fastComparer = new FastUniformIdComparer();
        public static IComparer<IUniformId> FastComparer
        {
            get { return _fastComparer; }
        }

        public override string ToString()
        {
            return this.ToCanonicalString();
        }

    }
}
