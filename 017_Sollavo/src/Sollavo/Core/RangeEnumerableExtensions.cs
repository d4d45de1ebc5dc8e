using System;
using System.Collections.Generic;

namespace Sollavo.Core {
  public static class RangeEnumerableExtensions {
    /// <summary>
    /// This will return true if the value is in at least one of the ranges.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="ranges"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static Boolean IsInOneRange<T>(this IEnumerable<Range<T>> ranges, T value)
        where T : IComparable<T> {
      // Stops at the first match. An empty sequence gives false.
      foreach(var range in ranges) {
        if(range.IsInRange(value)) {
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// This will return true if they value for all of the ranges returns true
    /// otherwise it will return false i.e. if any of the ranges returns false from
    /// IsInRange it will be false.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="ranges"></param>
    /// <param name="value"></param>
    /// <returns></returns>

    public static Boolean IsInAllRanges<T>(this IEnumerable<Range<T>> ranges, T value)
        where T : IComparable<T> {
      // Stops at the first miss. An empty sequence gives true, since no range fails.
      foreach(var range in ranges) {
        if(!range.IsInRange(value)) {
          return false;
        }
      }
      return true;
    }
    /// <summary>
    /// This will return false if the value exist in any of the <paramref name="ranges"/>
    /// otherwise it will return true
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="ranges"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static Boolean IsOusideAllRanges<T>(this IEnumerable<Range<T>> ranges, T value)
        where T : IComparable<T> {
      // Stops at the first range containing the value. An empty sequence gives true.
      foreach(var range in ranges) {
        if(range.IsInRange(value)) {
          return false;
        }
      }
      return true;
    }
  }
}
