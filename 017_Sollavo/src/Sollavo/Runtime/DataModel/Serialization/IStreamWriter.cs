namespace Sollavo.Runtime.DataModel.Serialization
{
	// These are the primitive building blocks used by specialized serializers
	public interface IStreamWriter<in TValue>
	{
		void Write(bool value);
		void Write(int value);
		void Write(string value);
		/// <summary>
		/// Each call must be matched by the corresponding read, in the same order.
		/// </summary>
		void Write(TValue value);
		// Marks where a record starts and ends, for writers that show the records.
		void WriteDbgStart(string recordName);
		void WriteDbgEnd();
	}
}
