namespace Sollavo.Runtime.Models.Common
{
	/// <summary>
	/// These codes count down from -100 so they do not overlap core type codes, which count up from
	/// 0; any new code goes below -108.
	/// </summary>
	public struct RuntimeAppDefinedValue
	{
		// SollavoRuntime uses codes from gap after core type codes.
		// This assumes core code are growing upwards from 0,
		// and SollavoRuntime codes are growing downwards from -100.

		// These are the  error code definition. These have now been defined like this for
		// no specific reason, and not used by Runtime any longer.
		public const int ErrorCode = -100;

		// These values refer to models.common
		public const int FormatString = -101;
		public const int TypeCode = -102;
		public const int MatchExpression = -103;
		public const int RegularExpression = -104;
		public const int SliceRange = -105;
		public const int Property = -106;

		// Code for components of an XML formula
		public const int PackedReference = -107;
		/// <summary>
		/// The two codes for XML formula parts follow on from the models.common codes.
		/// </summary>
		public const int PackedFunctionCall = -108;
	}
}
