/*
 * Reads booleans, integers of several widths, decimals and byte runs from a binary source, one
 * call per value.
 */
namespace Sollavo.Core.Values.Proxy.Packing
{
	public interface IBinaryReader
	{
		bool ReadBool();
		byte ReadByte();
		byte[] ReadBytes(int count);
		byte[] ViewBytes(int count, out int offset);
		uint ReadUInt32();
		ulong ReadUInt64();
		ushort ReadUInt16();
		int ReadInt32();
		long ReadInt64();
		short ReadInt16();
		decimal ReadDecimal();
	}
}
