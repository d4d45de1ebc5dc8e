using System;
using System.Linq;
using System.Text;
using System.IO;
using Sollavo.Utilities.Archiver.Zip;

namespace Sollavo.Aldeno.ArchiveUtils.Zip
{
	/// <summary>
	/// Describes local zip file header (the one that precedes the file
	/// in the zip archive) and can be used to manipulate with the archive file.
	/// </summary>
	internal class ZipLocalFileHeader : ZipElement
	{
		#region Private consts

		#endregion

		#region Private fields

		private ushort _versionToExtract;
		private ushort _generalPurposeBit;
		private ushort _compressionMethod;
		private ushort _lastModTime;
		private ushort _lastModDate;
		private uint _crc32;
		private uint _compressedSize;
		private uint _uncompressedSize;
		private ushort _extraLength;
		private string _fileName;
		private byte[] _extraData;

		#endregion

		/// <summary>
		/// Gets zip element type.
		/// </summary>
		protected override ZipElementType ElementType
		{
			get
			{
				return ZipElementType.LocalFileHeader;
			}
		}

		#region Read/write

		/// <summary>
		/// Reads zip local file header from the given binary stream.
		/// </summary>
		/// <param name="reader">Binary reader connected to a zip archive.</param>
		protected override void InternalRead( BinaryReader reader )
		{
			// Fields follow the local header layout after its signature: 26 fixed bytes, then the
			// name and the extra field. InternalWrite must keep exactly this order.
			_versionToExtract = reader.ReadUInt16();
			_generalPurposeBit = reader.ReadUInt16();
			_compressionMethod = reader.ReadUInt16();
			_lastModTime = reader.ReadUInt16();
			_lastModDate = reader.ReadUInt16();
			_crc32 = reader.ReadUInt32();
			_compressedSize = reader.ReadUInt32();
			_uncompressedSize = reader.ReadUInt32();
			// Both length fields come before any variable data, so both must be read before the
			// name bytes.
			ushort fileNameLength = reader.ReadUInt16();
			_extraLength = reader.ReadUInt16();
			byte[] fileNameBytes = reader.ReadBytes( fileNameLength );
			// Names are decoded as ASCII; bytes above 127 come back as '?'.
			_fileName = Encoding.ASCII.GetString( fileNameBytes, 
				0, fileNameBytes.Length );
			// Extra data is kept as raw bytes so it can be written back unchanged; with length
			// zero _extraData stays null.
			if ( _extraLength > 0 )
			{
				_extraData = new byte[_extraLength];
				reader.Read( _extraData, 0, _extraLength ); 
			}
		}

		/// <summary>
		/// Writes zip local file header to the binary stream of the zip archive.
		/// </summary>
		/// <param name="writer">Binary writer connected to the stream of the archive.</param>
		protected override void InternalWrite( BinaryWriter writer )
		{
			writer.Write( VersionToExtract );
			writer.Write( GeneralPurposeBit );
			writer.Write( CompressionMethod );
			writer.Write( LastModTime );
			writer.Write( LastModDate );
			writer.Write( Crc32 );
			writer.Write( CompressedSize );
			writer.Write( UncompressedSize );
			// With ASCII each character encodes to exactly one byte, so the character count equals
			// the number of name bytes written below.
			writer.Write( (ushort)( _fileName.Length ) );
			writer.Write( ExtraLength );

			ASCIIEncoding ascii = new ASCIIEncoding();
			byte[] fileNameBytes = ascii.GetBytes( FileName );
			writer.Write(fileNameBytes);
			if ( ExtraLength > 0 && _extraData != null )
			{
				writer.Write( _extraData );
			}
		}

		#endregion

		#region Private methods

		#endregion

		#region Public methods

		/// <summary>
		/// Reads zip local file header from the given binary stream.
		/// </summary>
		/// <param name="reader">Binary reader connected to a zip archive.</param>
		internal static ZipLocalFileHeader Read( BinaryReader reader )
		{
			// The signature is consumed here, so InternalRead starts at the version field; any
			// other element type throws ZipArchiveException before a header object is created.
			ZipElementType zipType = ReadElementType( reader );
			if ( zipType != ZipElementType.LocalFileHeader )
			{
				throw new ZipArchiveException( "Unexpected zip archive element." );
			}

			ZipLocalFileHeader result = new ZipLocalFileHeader();
			result.InternalRead( reader );
			return result;
		}

		#endregion

		#region Protected methods

		#endregion

		#region Public properties

		/// <summary>
		/// Gets or sets the version of zip archive generator.
		/// </summary>
		internal ushort VersionToExtract
		{
			get
			{
				return _versionToExtract;
			}
			set
			{
				if ( _versionToExtract == value )
				{
					return;
				}
				_versionToExtract = value;
			}
		}

		/// <summary>
		/// Gets or sets general purpose bit.
		/// </summary>
		internal ushort GeneralPurposeBit
		{
			get
			{
				return _generalPurposeBit;
			}
			set
			{
				if ( _generalPurposeBit == value )
				{
					return;
				}
				_generalPurposeBit = value;
			}
		}

		/// <summary>
		/// Gets or sets compression method used for the file.
		/// </summary>
		internal ushort CompressionMethod
		{
			get
			{
				return _compressionMethod;
			}
			set
			{
				if ( _compressionMethod == value )
				{
					return;
				}
				_compressionMethod = value;
			}
		}

		/// <summary>
		/// Gets or sets last time file has been modified.
		/// </summary>
		internal ushort LastModTime
		{
			get
			{
				return _lastModTime;
			}
			set
			{
				if ( _lastModTime == value )
				{
					return;
				}
				_lastModTime = value;
			}
		}

		/// <summary>
		/// Gets or sets last date file has been modified.
		/// </summary>
		internal ushort LastModDate
		{
			get
			{
				return _lastModDate;
			}
			set
			{
				if ( _lastModDate == value )
				{
					return;
				}
				_lastModDate = value;
			}
		}

		/// <summary>
		/// Gets or sets crc32 checksum for the file.
		/// </summary>
		internal uint Crc32
		{
			get
			{
				return _crc32;
			}
			set
			{
				if ( _crc32 == value )
				{
					return;
				}
				_crc32 = value;
			}
		}

		/// <summary>
		/// Gets or sets compressed size of the file.
		/// </summary>
		internal uint CompressedSize
		{
			get
			{
				return _compressedSize;
			}
			set
			{
				if ( _compressedSize == value )
				{
					return;
				}
				_compressedSize = value;
			}
		}

		/// <summary>
		/// Gets or sets uncompressed size of the file.
		/// </summary>
		internal uint UncompressedSize
		{
			get
			{
				return _uncompressedSize;
			}
			set
			{
				if ( _uncompressedSize == value )
				{
					return;
				}
				_uncompressedSize = value;
			}
		}

		/// <summary>
		/// Gets or sets extra (additional) length of the file,
		/// if it has any.
		/// </summary>
		internal ushort ExtraLength
		{
			get
			{
				return _extraLength;
			}
			set
			{
				if ( _extraLength == value )
				{
					return;
				}
				_extraLength = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the file.
		/// </summary>
		internal string FileName
		{
			get
			{
				return _fileName;
			}
			set
			{
				if ( string.Compare( _fileName, value, StringComparison.CurrentCultureIgnoreCase ) == 0 )
				{
					return;
				}
				_fileName = value;
			}
		}

		#endregion
	}
}
