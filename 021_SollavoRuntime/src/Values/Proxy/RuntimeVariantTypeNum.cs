using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Values.Proxy
{
	/// <summary>
	///		Identifies the known variant types by enumeration constant.
	/// </summary>
	public enum RuntimeVariantTypeNum
	{
		// Sollavo.Runtime.Values version specific
		Error = 32,
		/// <summary>
		/// The runtime codes start at 32, clear of the core variant codes.
		/// </summary>
		Reference = 33,
		CellDataArray = 34,
		ArrayRef = 35,
		ReflectedReference = 36,
		ValueArray = 37,
		Lambda = 38,
	}
}
