using System;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// A laid-out element bound to a model cell; UpdateBinding resolves its binding id again when
    /// it changed.
    /// </summary>
    public interface IBoundElement : IEquatable<IBoundElement>, IComparable<IBoundElement>
    {
        IUniformId BindingId { get; }

        IUniformId ResolvedBindingId { get; }

        int RecordNumber { get; set; }

        ICellBase BoundCell { get; }

        IRuntimeElement BoundElement { get; }

        void UpdateBinding();
    }
}
