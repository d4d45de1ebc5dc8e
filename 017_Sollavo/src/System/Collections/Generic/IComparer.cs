namespace System.Collections.Generic
{
	// comparer that does not need the same type each time
	public interface IComparer<in T1, in T2>
	{
		/// <summary>
		/// The two arguments may be of different types. The result follows the usual sign
		/// convention: negative, zero or positive.
		/// </summary>
		int Compare(T1 value1, T2 value2);
	}
}
