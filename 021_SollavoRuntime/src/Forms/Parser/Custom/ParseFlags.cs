using System;

namespace Sollavo.Runtime.Forms.Parser.Custom
{
	/// <summary>
	/// Values are bit flags and may be combined, for example AllowTypeCode | AllowSliceRange is
	/// 0x03.
	/// </summary>
	[Flags]
	public enum ParseFlags
	{
		/// <summary>default</summary>
		Default = 0,

		/// <summary>Support for top-level typecode</summary>
		AllowTypeCode = 0x01,

		/// <summary>Support for top-level col-row slice range "$+1:$+2"</summary>
		AllowSliceRange = 0x02,
	}
}
