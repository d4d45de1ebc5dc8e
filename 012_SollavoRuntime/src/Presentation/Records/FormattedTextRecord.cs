/*
 * Holds a text string and two arrays of formatting data: action records and span records that
 * refer to formats by index. RecordHelper serializes both arrays after the text, with actions
 * before spans.
 */
using System.IO;

namespace Sollavo.Runtime.Presentation.Records
{

    public struct FormattedTextRecord : IRecordReader, IRecordWriter
    {

        public void Read(BinaryReader reader)
        {
            this.Text = reader.ReadString();
            this.FormattingActions = RecordHelper.ReadArray<FormatActionRecord>(reader);
            this.Formatting = RecordHelper.ReadArray<TextFormatSpanRecord>(reader);
        }

        public void Write(BinaryWriter writer)
        {
            // A null Text becomes an empty string so the writer does not throw.
            if (this.Text == null)
            {
                writer.Write(string.Empty);
            }
            else
            {
                writer.Write(this.Text);
            }
            RecordHelper.WriteArray(writer, this.FormattingActions);
            RecordHelper.WriteArray(writer, this.Formatting);
        }

        public string Text;
        public FormatActionRecord[] FormattingActions;
        public TextFormatSpanRecord[] Formatting;
    }
}
