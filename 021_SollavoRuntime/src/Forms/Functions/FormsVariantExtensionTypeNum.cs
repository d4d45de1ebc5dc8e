using Sollavo.Runtime.Models.Common;

namespace Sollavo.Runtime.Forms.Functions
{
	/// <summary>
	/// App-defined type numbers of the values a slice is made from. A fixed range is the slice
	/// range value; the lambda kinds take the next free codes below -108.
	/// </summary>
	public enum FormsVariantExtensionTypeNum
	{
		FixedRange = RuntimeAppDefinedValue.SliceRange,
		Lambda = -109,
		CompareLambda = -110,
		ParseLambda = -111,
	}
}
