/*
 * Describes an expandable section of a sheet: an id, orientation, section type, start position,
 * stride, minimum and maximum visible record counts, a bound array number and an active record
 * name. Read and Write share one field order, with the two strings at the ends and seven 7-bit
 * encoded ints between them.
 */
using System.IO;

namespace Sollavo.Runtime.Presentation.Records
{

    public struct SheetSectionRecord : IRecordReader, IRecordWriter
    {


        public void Read(BinaryReader reader)
        {
            this.Id = reader.ReadString();
            // Both enums are cast from raw ints without validation.
            this.Orientation = (SectionOrientation)reader.Read7BitEncodedInt();
            this.SectionType = (SheetSectionType)reader.Read7BitEncodedInt();
            this.Start = reader.Read7BitEncodedInt();
            this.Stride = reader.Read7BitEncodedInt();
            // Nothing here checks that MinVisibleRecords does not exceed MaxVisibleRecords; the
            // values round-trip as given.
            this.MinVisibleRecords = reader.Read7BitEncodedInt();
            this.MaxVisibleRecords = reader.Read7BitEncodedInt();
            this.BoundArray = reader.Read7BitEncodedInt();
            this.ActiveRecordName = reader.ReadString();
        }

        public void Write(BinaryWriter writer)
        {
            // Null strings are written as empty because BinaryWriter.Write rejects null.
            if (this.Id == null)
            {
                writer.Write(string.Empty);
            }
            else
            {
                writer.Write(this.Id);
            }
            writer.Write7BitEncodedInt((int)this.Orientation);
            writer.Write7BitEncodedInt((int)this.SectionType);
            writer.Write7BitEncodedInt(this.Start);
            writer.Write7BitEncodedInt(this.Stride);
            writer.Write7BitEncodedInt(this.MinVisibleRecords);
            writer.Write7BitEncodedInt(this.MaxVisibleRecords);
            writer.Write7BitEncodedInt(this.BoundArray);
            if (this.ActiveRecordName == null)
            {
                writer.Write(string.Empty);
            }
            else
            {
                writer.Write(this.ActiveRecordName);
            }
        }

        public string Id;
        public SectionOrientation Orientation;
        public SheetSectionType SectionType;
        public int Start;
        public int Stride;
        public int MinVisibleRecords;
        public int MaxVisibleRecords;
        public int BoundArray;
        public string ActiveRecordName;
    }
}
