using System.IO;

namespace Sollavo.Runtime.Presentation.Records
{
    /// <summary>
    /// A record that fills itself from its binary form (RecordHelper.ReadArray reads arrays of them).
    /// </summary>
    public interface IRecordReader
    {
        void Read(BinaryReader reader);
    }
}
