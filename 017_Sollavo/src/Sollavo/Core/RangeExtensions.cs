using System;

namespace Sollavo.Core {
  /// <summary>
  /// Lets a value test itself against a Range, given either as a built Range or as its bounds. The
  /// bound-based overloads build a Range through Range.Create and delegate to the Range overloads.
  /// The single-value overloads use the inclusive range value..value, which reduces to an equality
  /// test through CompareTo. For example, 3.IsInRange(3) is true and 3.IsInRange(4) is false.
  /// </summary>
  public static class RangeExtensions {
    public static Boolean IsInRange<T>(this T item, Range<T> range) where T : IComparable<T> {
      return range.IsInRange(item);
    }

    public static Boolean IsInRange<T>(this T item, T start, T stop, Boolean includeStart = true, Boolean includeStop = true)
      where T : IComparable<T> {
      return IsInRange(item, Range.Create(start, stop, includeStart, includeStop));
    }

    public static Boolean IsInRange<T>(this T item, T value) where T : IComparable<T> {
      return IsInRange(item, Range.Create(value, value));
    }

    public static Boolean IsOutsideRange<T>(this T item, Range<T> range) where T : IComparable<T> {
      return range.IsOutsideRange(item);
    }

    public static Boolean IsOutsideRange<T>(this T item, T start, T stop, Boolean includeStart = true, Boolean includeStop = true)
      where T : IComparable<T> {
      return IsOutsideRange(item, Range.Create(start, stop, includeStart, includeStop));
    }

    public static Boolean IsOutsideRange<T>(this T item, T value) where T : IComparable<T> {
      return IsOutsideRange(item, Range.Create(value, value));
    }
  }
}
