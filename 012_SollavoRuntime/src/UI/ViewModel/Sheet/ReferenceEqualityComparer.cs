using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    /// <summary>
    /// Compares by reference. WPF seals DependencyObject's Equals and GetHashCode to the object's
    /// identity; Mono's WindowsBase throws NotImplementedException from both, so lookups keyed by
    /// view-model elements use this to get WPF's identity comparison on either runtime.
    /// </summary>
    public sealed class ReferenceEqualityComparer<T> : IEqualityComparer<T>
        where T : class
    {
        public static readonly ReferenceEqualityComparer<T> Default = new ReferenceEqualityComparer<T>();

        public bool Equals(T x, T y)
        {
            return ReferenceEquals(x, y);
        }

        public int GetHashCode(T obj)
        {
            return RuntimeHelpers.GetHashCode(obj);
        }
    }
}
