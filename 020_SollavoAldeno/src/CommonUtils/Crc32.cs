namespace Sollavo.Aldeno.CommonUtils
{
	/// <summary>
	/// The CRC-32 checksum that zip archives store for each entry, as DotNetZip computes it.
	/// </summary>
	public class Crc32 : Ionic.Crc.CRC32
	{
		/// <summary>
		/// Adds count bytes of buffer, from offset on, to the checksum.
		/// </summary>
		public void Update( byte[] buffer, int offset, int count )
		{
			SlurpBlock( buffer, offset, count );
		}

		/// <summary>
		/// Gets the checksum of the bytes added since the last Reset.
		/// </summary>
		public uint Value
		{
			get { return (uint)Crc32Result; }
		}
	}
}
