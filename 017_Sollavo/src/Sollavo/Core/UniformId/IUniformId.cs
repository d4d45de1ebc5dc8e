/*
 * Describes an identifier built from a parent id and a segment; CreateChildId makes a new id
 * beneath this one, and ids can be compared for equality and ordering.
 */
using System;

namespace Sollavo.Core.UniformId
{
    public interface IUniformId : IEquatable<IUniformId>, IComparable<IUniformId>
    {
        IUniformId Parent { get; }
        IUniformIdSegment Segment { get; }
        IUniformId CreateChildId(IUniformIdSegment segment);
    }
}
