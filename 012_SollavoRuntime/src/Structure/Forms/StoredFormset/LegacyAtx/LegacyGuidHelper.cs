/*
 * Converts Guids to and from legacy string ids: the Base64 of the Guid's last 15 bytes with
 * leading '0' characters trimmed; ToGuid sets the first byte to zero.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset.LegacyAtx
{
	public class LegacyGuidHelper
	{
		public static Guid ToGuid(string legacyGuid)
		{
			// Fifteen bytes encode to exactly 20 Base64 characters with no '=' padding, so
			// left-padding with '0' puts back the trimmed characters.
			var padded = legacyGuid.PadLeft(20, '0');

			var legacyBytes = Convert.FromBase64String(padded);
			var guidBytes = new byte[16];
			legacyBytes.CopyTo(guidBytes, 1);
			guidBytes[0] = 0;

			return new Guid(guidBytes);
		}

		public static string ToLegacyGuid(Guid guid)
		{
			var b = guid.ToByteArray();
			var s = Convert.ToBase64String(b, 1, 15);
			s = s.TrimStart('0');
			return s;
		}

	}
}
