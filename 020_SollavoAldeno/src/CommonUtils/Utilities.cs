using System;
using System.Linq;
using System.Text;
using System.IO;
using FenteDor.Core;
using System.Xml;

namespace Sollavo.Aldeno.CommonUtils
{
	/// <summary>
	/// Helper class to perform common tasks, such as copy data from one streaam to another,
	/// or convert string data definitions to stream representation.
	/// </summary>
	public static class Utilities
	{
		private const string PHRASE = "YOUR-PASSPHRASE-HERE";

		private static Cipher _cipher = new Cipher();

		public class NamespaceIgnorantXmlTextReader : XmlTextReader
		{
			/// <summary>
			/// A null XmlResolver stops the reader from fetching external resources such as DTDs.
			/// </summary>
			public NamespaceIgnorantXmlTextReader ( System.IO.TextReader reader ) : base ( reader ) { XmlResolver = null; }

			/// <summary>
			/// Reporting every namespace as empty lets XmlSerializer match elements by local name,
			/// whatever namespace they carry.
			/// </summary>
			public override string NamespaceURI
			{
				get { return ""; }
			}
		}

		/// <summary>
		/// Default implementation of data copying between streams.
		/// </summary>
		/// <param name="source">Source stream.</param>
		/// <param name="destination">Destination stream to copy data to.</param>
		/// <param name="count">Amount of data to copy.  If zero, all data will be copied.</param>
		/// <returns>Number of bytes that have been procesed.</returns>
		private static int InternalCopy( Stream source, Stream destination, int count )
		{
			int totalCount = 0;
			const int size = 4096;
			byte[] buffer = new byte[size];
			int numread;

			// A count of 0 means copy until Read returns 0. Example: count 10000 reads 4096, 4096,
			// then 1808 bytes. If the source ends early the loop stops and the smaller total is
			// returned.
			while ( totalCount < count || count == 0 )
			{
				int sizetoread;
				if ( count == 0 )
				{
					sizetoread = buffer.Length;
				}
				else
				{
					int bytesleft = count - totalCount;
					sizetoread = bytesleft > buffer.Length ? buffer.Length : bytesleft;
				}
				if ( ( numread = source.Read( buffer, 0, sizetoread ) ) <= 0 )
					break;
				destination.Write( buffer, 0, numread );
				totalCount += numread;
			}
			return totalCount;
		}

		/// <summary>
		/// Merges two streams by copying data from one to the other.
		/// </summary>
		/// <param name="source">Source stream.</param>
		/// <param name="destination">Destination stream to copy data to.</param>
		/// <returns>Number of bytes that have been procesed.</returns>
		public static int CopyTo( Stream source, Stream destination )
		{
			if ( source == null )
			{
				throw new ArgumentNullException( "source" );
			}
			if ( destination == null )
			{
				throw new ArgumentNullException( "destination" );
			}
			return InternalCopy( source, destination, 0 );
		}

		/// <summary>
		/// Merges a limited amount of source information to the given stream.
		/// </summary>
		/// <param name="source">Source stream.</param>
		/// <param name="destination">Destination stream to copy data to.</param>
		/// <param name="count">Amount of data to copy.</param>
		/// <returns>Number of bytes that have been procesed.</returns>
		public static int CopyTo( Stream source, Stream destination, int count )
		{
			if ( source == null )
			{
				throw new ArgumentNullException( "source" );
			}
			if ( destination == null )
			{
				throw new ArgumentNullException( "destination" );
			}
			// Zero is allowed and copies the whole stream.
			if ( count < 0 )
			{
				throw new ArgumentException( string.Empty, "count" );
			}
			return InternalCopy( source, destination, count );
		}

		/// <summary>
		/// Creates a stream from a given byte array.
		/// </summary>
		/// <param name="array">Byte array that contains the data.</param>
		/// <returns>Stream object which places data from the array.</returns>
		public static Stream ToStream( byte[] array )
		{
			if ( array == null )
			{
				throw new ArgumentNullException( "array" );
			}
			MemoryStream result = new MemoryStream();
			result.Write( array, 0, array.Length );
			// Rewound so the caller reads from the first byte.
			result.Position = 0;
			return result;
		}

		/// <summary>
		/// Creates a stream from a given string by converting it
		/// to byte array using UTF8 encoding.
		/// </summary>
		/// <param name="value">String to convert to stream.</param>
		/// <returns>Stream object which contains the encoded string</returns>
		public static Stream ToStream( string value )
		{
			// Empty strings are also rejected with ArgumentNullException, so a zero-length stream
			// is never returned.
			if ( string.IsNullOrEmpty( value ) )
			{
				throw new ArgumentNullException( "value" );
			}
			return ToStream( Encoding.UTF8.GetBytes( value ) );
		}

		/// <summary>
		/// Deletes the files within the given directory path
		/// </summary>
		/// <param name="path">Path of the diretory to delete files from</param>
		/// <param name="searchPattern">Search pattern to look at</param>
		/// <param name="searchOption">Search option for the files</param>
		/// <returns>Total number of files deleted</returns>
		public static int DeleteFiles( string path, string searchPattern, SearchOption searchOption )
		{
			int count = 0;
			// GetFiles builds the full list before any deletion. An exception from File.Delete
			// ends the loop with earlier files already gone and no count returned.
			foreach ( string file in Directory.GetFiles( path, searchPattern, searchOption ) )
			{
				File.Delete( file );
				count++;
			}
			return count;
		}

		/// <summary>
		/// Decrypts credential from connection string
		/// </summary>
		/// <param name="connectionString">Connection string that contains credential</param>
		/// <returns>Decrypted connection string</returns>
		public static string DecryptCredentials( string connectionString )
		{
			int passwordIndex = connectionString.IndexOf( "password=", StringComparison.CurrentCultureIgnoreCase );

			// The key is matched case-insensitively; when it is not found the input comes back
			// unchanged.
			if( passwordIndex > 0 )
			{
				passwordIndex += "password=".Length;
				int nextSemiColon = connectionString.IndexOf( ';', passwordIndex );

				string encryptedPassword;

				// The value runs to the next ';' or, for the last pair, to the end of the string.
				// Surrounding spaces are trimmed before base64 decoding.
				if( nextSemiColon > 0 )
				{
					encryptedPassword = connectionString.Substring( passwordIndex, nextSemiColon - passwordIndex );
				}
				else
				{
					encryptedPassword = connectionString.Substring( passwordIndex );
				}
			
				Byte[] encryptedData = Convert.FromBase64String( encryptedPassword.Trim() );
				// The decrypted bytes are read as ASCII.
				string password = Encoding.ASCII.GetString( _cipher.Decrypt( PHRASE, encryptedData ) );

				// Replace swaps every occurrence of the encrypted text in the string, not only the
				// one after the key.
				return connectionString.Replace( encryptedPassword, password );
			}

			return connectionString;

		}

		public static T DeserializeFromXml<T>(this string xml)
		{
			T result;
			System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(T));
			using (System.IO.StringReader sr = new System.IO.StringReader(xml))
			using (System.Xml.XmlTextReader tr = new System.Xml.XmlTextReader(sr))
			{
				// A null resolver keeps the parser from loading external resources.
				tr.XmlResolver = null;
				result = (T)ser.Deserialize(tr);
			}
			return result;
		} // FromXml.EndMethod

		public static T DeserializeFromXml<T>( this System.Xml.Linq.XElement element )
		{
			// This changes the caller's element, not a copy.
			element.SetAttributeValue( "xmlns", "" );

			T result;
			string xml = element.ToString();
			System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(T));
			using( TextReader reader = new StringReader (xml) )
				result = (T)ser.Deserialize (new NamespaceIgnorantXmlTextReader(reader));

			return result;
		} // FromXml.EndMethod

		public static string SerializeToXml<T> ( this T obj )
		{
			string result;

			System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(T));
			using ( System.IO.MemoryStream memoryStream = new System.IO.MemoryStream() )
			{
				// XmlSerializer writes UTF-8 when given a stream, which is why the reader below
				// decodes UTF-8.
				ser.Serialize(memoryStream, obj);
				memoryStream.Position = 0;
				using ( System.IO.StreamReader streamReader = new System.IO.StreamReader(memoryStream, UTF8Encoding.UTF8) )
				{
					result = streamReader.ReadToEnd();
				} // using.EndBlock
			} // using.EndBlock

			return result;
		} // ToXml.EndMethod

		/// <summary>
		/// Converts an integer value to its string representation
		/// in the specified base.
		/// For example, base 10 - typesl numbers, base 26 - letters from A to Z.
		/// </summary>
		/// <param name="value">Value whose string representation should be returned, for example.</param>
		/// <param name="baseChars">Collection of characters used as base-character set,
		/// ex. { '0', '1', '2', '3', 'A', '4', 'B', '5', 'D', 'K', 'J', 'M', 'T', 'N',
		/// 'E', '6', '7', '8', '9', 'F', '9', 'I', 'G', 'U', 'H', 'S', 'L', 'O', 'X', 'Y',
		/// 'W', 'P', 'R', 'V', 'Z', 'Q', 'C' }.</param>
		/// <returns>String representation of a given integer value in the given base.</returns>
		public static string ToStringOfAnyBase( this int value, char[] baseChars )
		{
			string result = string.Empty;
			int targetBase = baseChars.Length;
			// A do-while loop, so 0 still yields one character, baseChars[0]. Digits are
			// prepended, so the most significant one comes first. Example: 255 in base 16 gives
			// 255 % 16 = 15 → 'F', then 15 → 'F', so "FF".
			do
			{
				result = baseChars[value % targetBase] + result;
				value = value / targetBase;
			}
			while ( value > 0 );
			return result;
		}

		/// <summary>
		/// Converts an integer to its string representation in 16-base.
		/// </summary>
		/// <param name="value">Value whose string representation should be returned, for example.</param>
		/// <returns>String representation of a given integer in 16-base.</returns>
		public static string ToBase16( this int value )
		{
			return ToStringOfAnyBase( value,
				new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 
				'A', 'B', 'C', 'D', 'E', 'F' } );
		}
	}
}
