using System;

namespace Sollavo.Aldeno.CommonUtils
{
	/// <summary>
	/// Converter of a string of hex-characters to array of bytes.
	/// </summary>
	public static class HexStringToBytes
	{
		/// <summary>
		/// Converter of a string of hex-characters to array of bytes.
		/// </summary>
		/// <param name="hex">Any string containing an even number of hex-characters.</param>
		/// <returns>Array of bytes representing a given string estate in hex-characters.</returns>
		public static byte[] ToByteArray( string hex )
		{
			// An odd-length string is padded with a trailing '0', so "ABC" becomes "ABC0" and
			// yields { 0xAB, 0xC0 }.
			if ( hex.Length % 2 == 1 )
			{
				hex = hex + "0";
			}
			
			int hexLength = hex.Length;
			byte[] returnBytes = new byte[hexLength / 2];
			for ( int i = 0; i < hexLength; i += 2 )
			{
				// Any pair that is not hex makes Convert.ToByte throw FormatException.
				returnBytes[i / 2] = Convert.ToByte( hex.Substring( i, 2 ), 16 );
			}

			return returnBytes;
		}
	}
}
