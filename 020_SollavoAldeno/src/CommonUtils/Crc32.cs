namespace Sollavo.Aldeno.CommonUtils
{
	/// <summary>
	/// Computes the CRC-32 checksum that zip archives store for each entry
	/// (polynomial 0xEDB88320, reflected, initial and final value 0xFFFFFFFF).
	/// </summary>
	public class Crc32
	{
		#region Fields

		private static readonly uint[] Table = CreateTable();

		private uint _crc = 0xFFFFFFFF;

		#endregion

		private static uint[] CreateTable()
		{
			uint[] table = new uint[256];
			for( uint n = 0; n < 256; n++ )
			{
				uint c = n;
				for( int k = 0; k < 8; k++ )
					c = ( ( c & 1 ) != 0 ) ? ( 0xEDB88320 ^ ( c >> 1 ) ) : ( c >> 1 );
				table[n] = c;
			}
			return table;
		}

		/// <summary>
		/// Starts a new checksum.
		/// </summary>
		public void Reset()
		{
			_crc = 0xFFFFFFFF;
		}

		/// <summary>
		/// Adds count bytes of buffer, from offset on, to the checksum.
		/// </summary>
		public void Update( byte[] buffer, int offset, int count )
		{
			for( int i = offset; i < offset + count; i++ )
				_crc = Table[( _crc ^ buffer[i] ) & 0xFF] ^ ( _crc >> 8 );
		}

		/// <summary>
		/// Gets the checksum of the bytes added since the last Reset.
		/// </summary>
		public uint Value
		{
			get { return _crc ^ 0xFFFFFFFF; }
		}
	}
}
