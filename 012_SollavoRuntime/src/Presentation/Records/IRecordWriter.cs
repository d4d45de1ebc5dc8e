using System.IO;

namespace Sollavo.Runtime.Presentation.Records
{
    /// <summary>
    /// A record that writes its binary form (RecordHelper.WriteArray writes arrays of them).
    /// </summary>
    public interface IRecordWriter
    {
        void Write(BinaryWriter writer);
    }
}
