/*
 * Reads booleans, ints, strings and values of a covariant value type from a stream.
 */
namespace Sollavo.Runtime.DataModel.Serialization
{
	public interface IStreamReader<out TValue>
	{
		bool ReadBool();
		int ReadInt();
		string ReadString();
		TValue ReadValue();
	}
}
