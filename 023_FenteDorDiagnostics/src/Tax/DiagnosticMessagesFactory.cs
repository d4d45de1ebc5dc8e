/*
 * Serves help messages by numeric id from a messages stream that is read fully into memory at
 * construction. The buffer starts with a table of 4-byte addresses. Get reads a record's start
 * address from slot id and its end from the next nonzero slot, then joins the length-prefixed
 * ASCII chunks between them with spaces. Parse then splits off a leading "form, entry " prefix.
 * The StringBuilder is shared by every lookup, so lookups on one instance must not overlap.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace FenteDor.Diagnostics.Tax
{
	internal sealed class DiagnosticMessagesFactory : IDiagnosticMessagesFactory
	{
		private byte[]        _buffer;
		private StringBuilder _messageBuilder = new StringBuilder();
		private ASCIIEncoding _encoding       = (ASCIIEncoding) Encoding.ASCII;

		internal DiagnosticMessagesFactory( Stream messagesStream )
		{
			if( messagesStream == null || messagesStream.Length == 0 )
				throw new ArgumentException( "messagesStream" );

			_buffer = new byte[ messagesStream.Length ];
			messagesStream.Read( _buffer, 0, (int)messagesStream.Length );
		}

		/// <summary>
		/// Given "12, 34 Text here" this returns form 12, entry 34 and the text "Text here". With
		/// no comma, or a comma at index 0, the whole trimmed text comes back with zero ids.
		/// </summary>
		private static DiagnosticMessage Parse(string message)
		{
			int formId  = 0;
			int entryId = 0;

			string diagString = message.Trim();

			int startIndex = diagString.IndexOf( ',' );

			if( startIndex > 0 )
			{
				// parse out form number:
				try
				{
					string formIdString = diagString.Substring( 0, startIndex ).TrimEnd();
					formId   = Convert.ToInt32( formIdString, CultureInfo.InvariantCulture );

					// jump to entry number placement:   
					diagString = diagString.Substring( startIndex + 1 ).TrimStart();

					// parse out entry number:   
					startIndex = diagString.IndexOf( ' ' );
					string entryIdString = diagString.Substring( 0, startIndex );
					entryId = Convert.ToInt32( entryIdString, CultureInfo.InvariantCulture );

					// jump to message:
					diagString = diagString.Substring( startIndex + 1 ).TrimStart();
				}

				catch (FormatException)
				{
					formId  = 0;
					entryId = 0;
					diagString = message.Trim();
				}
			}

			return new DiagnosticMessage( formId, entryId, diagString );
		}

		private DiagnosticMessage Get( int messageId )
		{
			string diagString = string.Empty;
				
			using( BinaryReader reader = new BinaryReader( new MemoryStream( _buffer ) ) )
			{
				// Each table slot is 4 bytes, so id 5 reads its start address at byte 20 and the
				// following slot at byte 24.
				int positionAddress = messageId << 2;

				try
				{
					reader.BaseStream.Position = positionAddress;

					int startAddress = reader.ReadInt32();
					int endAddress   = reader.ReadInt32();

					// Zero slots are passed over, so the record ends at the next nonzero address
					// in the table.
					while( endAddress == 0 )
					{
						endAddress = reader.ReadInt32(); // skip null records
					}

					reader.BaseStream.Position = startAddress;

					_messageBuilder.Length = 0;

					// Each chunk is a single length byte (0 to 255) followed by that many bytes.
					// The trailing space after the last chunk is removed by the Trim below.
					while( reader.BaseStream.Position < endAddress )
					{
						byte length = reader.ReadByte();
						byte[] bytes = reader.ReadBytes(length);
						_messageBuilder.Append( _encoding.GetString( bytes ) ).Append(' '); // will append an extra ' ' at the end
					}

					diagString = _messageBuilder.ToString().Trim();
					return Parse(diagString);
				}

				catch (EndOfStreamException)
				{
					diagString = string.Format( CultureInfo.InvariantCulture, "Could not read help text. Message Id = {0}", messageId );
					return new DiagnosticMessage(0, 0, diagString);
				}

			}
		}

		#region IDiagnosticMessagesFactory Members

		public DiagnosticMessage this[ int messageId ]
		{
			get { return Get( messageId ); }
		}

		#endregion
	}
}
