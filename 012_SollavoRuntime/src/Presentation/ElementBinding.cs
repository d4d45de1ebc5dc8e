/*
 * Base for bindings that map a uniform id to a runtime element, tracking the requested id and the
 * id it last resolved to. Update chooses between clearing and resolving, and subclasses supply
 * Resolve and BoundElement. Equality, ordering and hashing all use both ids. A binding's hash code
 * therefore changes whenever Resolve or Clear alters ResolvedBindingId.
 */
namespace Sollavo.Runtime.Presentation;

using Calculation.Values;
using Calculation.ValueArray;
using Core;
using Core.Matrix;
using Core.UniformId;
using Structure.Forms.Active;

public abstract class ElementBinding : IElementBinding
{
    protected ElementBinding(IUniformId bindingId)
    {
        BindingId = bindingId;
    }

    #region Implementation of IElementBinding

    public abstract IRuntimeElement BoundElement { get; }

    public virtual bool Equals(IElementBinding other)
    {
        if (ReferenceEquals(null, other))
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return Equals(other.BindingId, BindingId) && Equals(other.ResolvedBindingId, ResolvedBindingId);
    }

    public virtual int CompareTo(IElementBinding other)
    {
        // Orders by requested id first and resolved id second; CompareToAndHandleNull deals with
        // null ids, but other itself must not be null.
        var compareToAndHandleNull = BindingId.CompareToAndHandleNull(other.BindingId);

        return compareToAndHandleNull != 0
            ? compareToAndHandleNull
            : ResolvedBindingId.CompareToAndHandleNull(other.ResolvedBindingId);
    }

    #endregion

    /// <summary>
    /// The UniformId for this ElementBinding.
    /// </summary>
    public IUniformId BindingId { get; private set; }

    /// <summary>
    /// The resolved UniformId for the element bound by this ElementBinding.  This is null if we've been cleared or if we haven't been
    /// resolved.
    /// </summary>
    public IUniformId ResolvedBindingId { get; protected set; }

    protected abstract void Resolve();

    public void Update()
    {
        // With no id there is nothing to resolve, so any earlier result is dropped.
        if (BindingId == null)
        {
            Clear();
        }
        else if (ResolvedBindingId == null || !BindingId.Matches(ResolvedBindingId))
        {
            // Resolves only when never resolved or when the requested id no longer matches the
            // resolved one, so repeated Update calls keep the earlier result.
            Resolve();
        }
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (!(obj is IElementBinding))
        {
            return false;
        }

        return Equals((IElementBinding) obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Uses the same fields as Equals, so equal bindings hash equal. The factor 397 spreads
            // the first hash, and unchecked lets the multiply wrap on overflow.
            return ((BindingId != null ? BindingId.GetHashCode() : 0) * 397) ^ (ResolvedBindingId != null ? ResolvedBindingId.GetHashCode() : 0);
        }
    }

    protected virtual void Clear()
    {
        ResolvedBindingId = null;
    }
}
