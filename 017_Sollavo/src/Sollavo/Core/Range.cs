/*
 * An immutable interval over any IComparable<T> type, whose ends can each be inclusive or
 * exclusive; both are inclusive by default. IsInRange tests the value against Start and Stop
 * separately through Matches and requires both tests to pass. IsOutsideRange is the negation of
 * IsInRange. Range.Create builds an interval with type inference.
 */
using System;

namespace Sollavo.Core {
  [SollavoImmutableAttribute]
  public struct Range<T> where T : IComparable<T> {
    private readonly T _start;
    private readonly T _stop;
    private readonly Boolean _includeStart;
    private readonly Boolean _includeStop;

    public Range(T start, T stop, Boolean includeStart = true, Boolean includeStop = true) {
      this._start = start;
      this._stop = stop;
      this._includeStart = includeStart;
      this._includeStop = includeStop;
    }

    public T Start { get { return this._start; } }
    public T Stop { get { return this._stop; } }
    public Boolean IncludeStart { get { return this._includeStart; } }
    public Boolean IncludeStop { get { return this._includeStop; } }

    public Boolean IsOutsideRange(T testValue) {
      return !IsInRange(testValue);
    }

    public Boolean IsInRange(T testValue) {
      // Take Range(1, 5, includeStop: false). The value 5 passes the start test (5 >= 1) but fails
      // the stop test (5 < 5 is false), so it is outside; 1 is inside. When Start is greater than
      // Stop under a consistent ordering, no value passes both tests.
      return Matches(testValue, this._start, this.IncludeStart, Boundary.Start)
          && Matches(testValue, this._stop, this.IncludeStop, Boundary.Stop);
    }

    private enum Boundary {
      Start,
      Stop
    }

    private static Boolean Matches(T testValue, T boundaryValue, Boolean includeBoundary, Boundary boundary) {
      var comparison = testValue.CompareTo(boundaryValue);
      switch(boundary) {
        case Boundary.Start:
          // result > 0 if testValue is after boundaryValue i.e. is Greater than boundaryValue
          return includeBoundary ? comparison >= 0 : comparison > 0;
        case Boundary.Stop:
          // result < 0 if testValue is prior to boundaryValue ie is less than boundaryValue
          return includeBoundary ? comparison <= 0 : comparison < 0;
        default:
          return false;
      }
    }
  }

  public static class Range {
    public static Range<T> Create<T>(T start, T stop, Boolean includeStart = true, Boolean includeStop = true)
        where T : IComparable<T> {
      return new Range<T>(start, stop, includeStart, includeStop);
    }
  }
}
