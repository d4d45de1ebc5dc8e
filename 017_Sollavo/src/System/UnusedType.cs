namespace System
{
	//
	// this enumeration has no practical use, but it makes a distinct type
	// that won't be confused for an int, so the constructor version that takes
	// a ref to an int will not be confused for the all-default constructor
	//

	public enum UnusedType
	{
		/// <summary>
		/// Only the type matters, as a marker argument for choosing an overload. The value itself
		/// is never meaningful.
		/// </summary>
		UnusedValue,
		Instance = UnusedValue,
		Value = UnusedValue
	}
}
