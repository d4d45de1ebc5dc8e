using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Sollavo.Aldeno.CommonUtils
{
	/// <summary>
	/// Looks up and replaces the values that follow sequence number
	/// markers (such as [001]) in text data.
	/// </summary>
	public class SequenceNumberLookup
	{
		/// <summary>
		/// Matches the text after a marker such as [007] up to the next '[' or '#'. The 0* lets
		/// seqNum 7 match [7], [07] and [007]. Example: seqNum 2 in "[001]ab[002]cd#x" gives "cd".
		/// </summary>
		private string _contentTemplate = "(?<=\\[0*{0}\\])[^\\[#]+";
		private Dictionary<int, Regex> _regExes = new Dictionary<int, Regex>();

		/// <summary>
		/// Gets or sets a template to use for identifying and replacing keys with values.
		/// </summary>
		public string ContentTemplate
		{
			get
			{
				return _contentTemplate;
			}
			set
			{
				_contentTemplate = value;
			}
		}

		/// <summary>
		/// Return the cached Regex object or creates a new one.
		/// </summary>
		/// <param name="seqNum">The SeqNum whose value is being sought.</param>
		/// <returns>Regular Expression object.</returns>
		private Regex GetRegex( int seqNum )
		{
			Regex result;
			if ( !_regExes.TryGetValue( seqNum, out result ) )
			{
				// The template needs one {0} placeholder, and any other literal brace must be
				// doubled, or string.Format throws.
				result = new Regex( string.Format( ContentTemplate, seqNum ), RegexOptions.Compiled );
				_regExes.Add( seqNum, result );
			}
			return result;
		}

		/// <summary>
		/// Returns the value that follows the given sequence number.
		/// </summary>
		/// <param name="seqNum">The SeqNum whose value is being sought.</param>
		/// <param name="data">The data being searched through.</param>
		/// <returns>Value at the given SeqNum.</returns>
		public string Lookup( int seqNum, string data )
		{
			if ( seqNum <= 0 )
			{
				throw new ArgumentException( string.Format( "Invalid parameter {0}", seqNum ), "seqNum" );
			}
			// An empty string is rejected like null, with ArgumentNullException.
			if ( string.IsNullOrEmpty( data ) )
			{
				throw new ArgumentNullException( "data" );
			}
			Regex regex = GetRegex( seqNum );
			Match match = regex.Match( data );
			if ( match.Success )
			{
				return match.Value;
			}
			// Returns an empty string, not null, when the marker is missing or nothing follows it.
			return string.Empty;
		}

		/// <summary>
		/// Replaces the value (or all values) that follow the given sequence number.
		/// </summary>
		/// <param name="seqNum">The SeqNum whose value is being sought.</param>
		/// <param name="data">The data being searched through.</param>
		/// <param name="value">Value to be set given the SeqNum</param>
		/// <param name="all">True replace all, false replace one.</param>
		/// <returns>Replaced value.</returns>
		public string Replace( int seqNum, string data, string value, bool all )
		{
			if ( seqNum <= 0 )
			{
				throw new ArgumentException( string.Format( "Invalid parameter {0}", seqNum ), "seqNum" );
			}
			if ( string.IsNullOrEmpty( data ) )
			{
				throw new ArgumentNullException( "data" );
			}

			Regex regex = GetRegex( seqNum );
			if ( !all )
			{
				// value is a Regex replacement pattern, so $-tokens in it are substituted. With
				// all set to false only the first match is replaced.
				return regex.Replace( data, value, 1 );
			}
			return regex.Replace( data, value );
		}

		/// <summary>
		/// Replaces a single value with a Sequence String.
		/// </summary>
		/// <param name="seqNum">The SeqNum whose value is being sought.</param>
		/// <param name="data">The data being searched through.</param>
		/// <param name="value">Value to be set given the SeqNum</param>
		/// <returns>Replaced value.</returns>
		public string ReplaceOne( int seqNum, string data, string value )
		{
			return Replace( seqNum, data, value, false );
		}

		/// <summary>
		/// Replaces all the content of a multiline Sequence.
		/// </summary>
		/// <param name="seqNum">The SeqNum whose value is being sought.</param>
		/// <param name="data">The data being searched through.</param>
		/// <param name="value">Value to be set given the SeqNum</param>
		/// <returns>Replaced value.</returns>
		public string ReplaceAll( int seqNum, string data, string value )
		{
			return Replace( seqNum, data, value, true );
		}
	}
}
