using System;

namespace FenteDor.Forms.Core
{
	/// <summary>
	/// Represents a Lower Bound and Upper Bound, and provides functions for testing if something is within the provided bounds.
	/// </summary>
	public sealed class Range<T> where T : IComparable<T>
	{
		private T _lowerBound;
		private T _upperBound;

		/// <summary>
		/// Both bounds are Excluded unless the constructor says otherwise.
		/// </summary>
		private RangeBound _lowerBoundRangeBoundry = RangeBound.Excluded;
		private RangeBound _upperBoundRangeBoundry = RangeBound.Excluded;

		public Range(T lowerBound, RangeBound lowerBoundRangeBoundry, T upperBound, RangeBound upperBoundRangeBoundry)
		{
			_lowerBound = lowerBound;
			_lowerBoundRangeBoundry = lowerBoundRangeBoundry;
			_upperBound = upperBound;
			_upperBoundRangeBoundry = upperBoundRangeBoundry;
		}
		public T LowerBound
		{
			get { return _lowerBound; }
		}
	
		public T UpperBound
		{
			get { return _upperBound; }
		}

		/// <summary>
		/// Tests whether the provided value is within the bounds for this Range
		/// </summary>
		public bool IsInRange(T value)
		{
			// The bounds are compared to the value, so a sign above zero means the value is below
			// the lower bound.
			var lowerIntValue = _lowerBound.CompareTo(value);
			if (lowerIntValue > 0)
				return false;
			else if (_lowerBoundRangeBoundry == RangeBound.Excluded && lowerIntValue == 0)
				return false;

			// An upper bound below the lower bound makes every value fail.
			var upperIntValue = _upperBound.CompareTo(value);
			if (upperIntValue < 0)
				return false;
            else if (_upperBoundRangeBoundry == RangeBound.Excluded && upperIntValue == 0)
				return false;

			return true;
		}
	}
}
