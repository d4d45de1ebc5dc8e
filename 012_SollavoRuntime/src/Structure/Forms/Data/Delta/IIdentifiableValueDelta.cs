/*
 * Keyed change to a single value, with a comparable, equatable key and the value held as an
 * optional.
 */
namespace Sollavo.Runtime.Structure.Forms.Data.Delta
{
    using Core;
    using Core.Collections;

    public interface IIdentifiableValueDelta<TKey, TValue> : IIdentifiable<TKey>, ISupportsKeyChange<TKey>
        where TKey : System.IComparable<TKey>, System.IEquatable<TKey>
    {
        IOptional<TValue> Value { get; set; }
    }
}
