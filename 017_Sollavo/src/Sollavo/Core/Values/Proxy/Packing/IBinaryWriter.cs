/*
 * Writes each primitive kind that the binary reader has a Read method for, one Write overload per
 * type, plus a Reserve call taking an int.
 */
namespace Sollavo.Core.Values.Proxy.Packing
{
	public interface IBinaryWriter
	{
		void Write(bool value);
		void Write(byte value);
		void Write(byte[] value);
		void Write(uint value);
		void Write(ulong value);
		void Write(ushort value);
		void Write(int value);
		void Write(long value);
		void Write(short value);
		void Write(decimal value);
		void Reserve(int i);
	}
}
