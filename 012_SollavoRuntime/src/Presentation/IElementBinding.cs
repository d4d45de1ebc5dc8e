using System;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// A binding of a view element to a model element by id: Update resolves the id again when it
    /// no longer matches the one last resolved.
    /// </summary>
    public interface IElementBinding : IEquatable<IElementBinding>, IComparable<IElementBinding>
    {
        IUniformId BindingId { get; }

        IUniformId ResolvedBindingId { get; }

        IRuntimeElement BoundElement { get; }

        void Update();
    }
}
