/*
 * Exposes one regular-expression match of a ${dispatch:name,alignment:format} token through
 * IToken, reading each part from the match's named groups.
 */
using System.Text.RegularExpressions;

namespace FenteDor.Core
{
	/// <summary>
	/// Acts as a wrapper for captured tokens.
	/// </summary>
	internal class RegExMatchReplacementToken : IToken
	{
		#region Global/Member Declarations

		private readonly Match _match;

		#endregion

		public RegExMatchReplacementToken(Match match)
		{
			_match = match;
		}

		#region IToken Members

		public string DispatchName => _match.Groups["dispatchName"].Value;

		public string TokenName => _match.Groups["tokenName"].Value;

		public string AlignmentSpecifier => _match.Groups["alignment"].Value;

		public string FormatString => _match.Groups["formatString"].Value;

		public string MatchText => _match.Value;

		public int MatchStart => _match.Index;

		public int MatchLength => _match.Length;

		/// <summary>
		/// The alignment and format groups keep their leading comma and colon, so ",-10" and
		/// ":yyyy" build "{0,-10:yyyy}", and a token with neither builds "{0}".
		/// </summary>
		public string StandardFormatString => string.Concat("{0", AlignmentSpecifier, FormatString, "}");

		#endregion
	}
}
