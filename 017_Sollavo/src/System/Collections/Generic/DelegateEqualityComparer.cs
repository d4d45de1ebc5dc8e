using System;

namespace System.Collections.Generic {
  public class DelegateEqualityComparer<T> : IEqualityComparer<T> {
    private readonly Func<T, T, bool> _compareFunc;

    public DelegateEqualityComparer(Func<T, T, bool> compareFunc) {
      _compareFunc = compareFunc;
    }

    /// <summary>
    /// <see cref="IEqualityComparer{T}.Equals"/>
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public Boolean Equals(T x, T y) {
      return _compareFunc(x, y);
    }

    /// <summary>
    /// <see cref="IEqualityComparer.GetHashCode(object)"/>
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public Int32 GetHashCode(T obj) {
      // The hash ignores the delegate. Items the delegate calls equal must also have equal
      // GetHashCode results, or sets and dictionaries miss them. A null obj throws
      // NullReferenceException.
      return obj.GetHashCode();
    }
  }
}
