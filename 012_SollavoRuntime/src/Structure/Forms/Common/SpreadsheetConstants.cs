/*
 * Fixed sheet bounds of 256 wide by 65536 high, and FullSheet, spanning (1, 1) to (65536, 256)
 * with height passed before width.
 */
using Sollavo.Core.Matrix;

namespace Sollavo.Runtime.Structure.Forms.Common
{
	public static class SpreadsheetConstants
	{
		public const int ExcelSpreadsheetWidth = 256;
		public const int ExcelSpreadsheetHeight = 65536;

		public static readonly MatrixRange FullSheet = new MatrixRange(1, 1, ExcelSpreadsheetHeight, ExcelSpreadsheetWidth); 
	}
}
