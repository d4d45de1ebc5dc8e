using System;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
	/// <summary>
	/// The SliceType method returns one of these for a given target length, which tells the caller
	/// which of Index, Range, Indices or Lambda applies.
	/// </summary>
	public enum SliceType { Simple, SimpleRange, Set, Lambda, LambdaSet }

	/// <summary>Provides functionalities that know how to interpret the slicefunction
	///  arguments.
	///  It encapsulates the "pattern" of parameters of the slice function.</summary>
	public interface ISlice<TValue> where TValue : class
	{
		/// <summary>
		/// The answer can depend on targetLength, so ask again for each target rather than caching
		/// it.
		/// </summary>
		SliceType SliceType(int targetLength);
		int Index(int targetLength, ref bool gotError);
		/// <summary>
		/// Returns the first index and sets count to the number of elements in the range.
		/// </summary>
		int Range(int targetLength, out int count, ref bool gotError);
		/// <summary>
		/// resolveName maps a name to an index; on a failed lookup gotError is set rather than an
		/// exception thrown.
		/// </summary>
		IEnumerable<int> Indices(int targetLength, Func<string, int> resolveName, ref bool gotError);
		TValue Lambda { get; }
	}
}
