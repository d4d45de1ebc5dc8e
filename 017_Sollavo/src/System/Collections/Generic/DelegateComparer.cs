using System;

namespace System.Collections.Generic {
/// <summary>
  /// A special implementation of a <see cref="IComparer"/> object, whose
  /// objects are compared based upon the execution of an internal method.
  /// </summary>
  /// <typeparam name="T">The object type this <see cref="IComparer"/> operates upon.</typeparam>
  public class DelegateComparer<T>: IComparer<T>, IComparer {
    private readonly Func<T, T, int> _comparer;

    /// <summary>
    /// Constructs a new <see cref="DelegateComparer{T}"/>, whose operation is tightly
    /// defined by the custom delegate <paramref name="comparer"/>.
    /// </summary>
    /// <param name="comparer">The method invoked when comparing two objects.</param>
    public DelegateComparer(Func<T, T, int> comparer) {
      // A null delegate is accepted here and fails with NullReferenceException on the first
      // Compare.
      this._comparer = comparer;
    }

    #region IComparer Members
    /// <summary>
    /// <see cref="IComparer{T}.Compare"/>
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public int Compare(T x, T y) {
      return this._comparer(x, y);
    }
    #endregion

    /// <summary>
    /// <see cref="IEqualityComparer.Equals(object,object)"/>
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public bool Equals(T x, T y) {
      // Items are treated as equal when the delegate returns 0. The class does not implement
      // IEqualityComparer, so only direct calls reach this.
      return _comparer(x, y) == 0;
    }

    public int Compare(object x, object y) {
      // Arguments not of type T throw InvalidCastException. For a value type T, a null argument
      // throws NullReferenceException when unboxed.
      return Compare((T)x, (T)y);
    }
  }
}
