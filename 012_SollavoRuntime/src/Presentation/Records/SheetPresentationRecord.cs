/*
 * Describes one sheet of a form: its index, name, size, tab order and outer range, followed by
 * arrays for merged ranges, expandable sections, row and column spans, print areas, visibility
 * links, cells, formatted text, images and lines. Scalar fields are written first, then every
 * array in a fixed order through RecordHelper, which hands off to each element type's own Read or
 * Write. FormPresentationRecord stores these records as its Sheets array, so the sheet bytes sit
 * nested inside the form's stream.
 */
using System.IO;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Records
{

    public struct SheetPresentationRecord : IRecordReader, IRecordWriter
    {


        public void Read(BinaryReader reader)
        {
            this.Index = reader.Read7BitEncodedInt();
            this.Name = reader.ReadString();
            this.Height = reader.ReadDimension();
            this.Width = reader.ReadDimension();
            this.TabOrder = (TabOrder)reader.Read7BitEncodedInt();
            this.SheetLimit = reader.ReadMatrixRange();
            // MatrixRange is not a record type, so a lambda supplies the element reader; Write
            // passes the matching element writer.
            this.MergedRanges = RecordHelper.ReadArray<Sollavo.Core.Matrix.MatrixRange>(reader, (BinaryReader r) => { return r.ReadMatrixRange(); });
            this.ExpandableSections = RecordHelper.ReadArray<SheetSectionRecord>(reader);
            this.RowFormatSpans = RecordHelper.ReadArray<RowFormatRecord>(reader);
            this.ColFormatSpans = RecordHelper.ReadArray<ColFormatRecord>(reader);
            this.PrintAreas = RecordHelper.ReadArray<SheetPrintAreaRecord>(reader);
            this.RowColVisibility = RecordHelper.ReadArray<RowColVisibilityRecord>(reader);
            // The arrays from ExpandableSections to Lines must be read in exactly the order Write
            // emits them, because the stream carries no field tags.
            this.SpreadsheetCells = RecordHelper.ReadArray<MatrixCellPresentationRecord>(reader);
            this.FormattedText = RecordHelper.ReadArray<FormattedTextRecord>(reader);
            this.Images = RecordHelper.ReadArray<ImageGraphicRecord>(reader);
            this.Lines = RecordHelper.ReadArray<LineGraphicRecord>(reader);
        }

        public void Write(BinaryWriter writer)
        {
            writer.Write7BitEncodedInt(this.Index);
            // A null Name is written as an empty string, since BinaryWriter.Write rejects null.
            if (this.Name == null)
            {
                writer.Write(string.Empty);
            }
            else
            {
                writer.Write(this.Name);
            }
            writer.Write(this.Height);
            writer.Write(this.Width);
            writer.Write7BitEncodedInt((int)this.TabOrder);
            writer.Write(this.SheetLimit);
            // The lambda writes each range through the outer writer; it is the counterpart of the
            // ReadMatrixRange lambda in Read.
            RecordHelper.WriteArray<Sollavo.Core.Matrix.MatrixRange>(writer, this.MergedRanges, (BinaryWriter w, Sollavo.Core.Matrix.MatrixRange i) => { writer.Write(i); });
            RecordHelper.WriteArray(writer, this.ExpandableSections);
            RecordHelper.WriteArray(writer, this.RowFormatSpans);
            RecordHelper.WriteArray(writer, this.ColFormatSpans);
            RecordHelper.WriteArray(writer, this.PrintAreas);
            RecordHelper.WriteArray(writer, this.RowColVisibility);
            RecordHelper.WriteArray(writer, this.SpreadsheetCells);
            RecordHelper.WriteArray(writer, this.FormattedText);
            RecordHelper.WriteArray(writer, this.Images);
            RecordHelper.WriteArray(writer, this.Lines);
        }

        public int Index;
        public string Name;
        public Dimension Height;
        public Dimension Width;
        public TabOrder TabOrder;
        public Sollavo.Core.Matrix.MatrixRange SheetLimit;

        public Sollavo.Core.Matrix.MatrixRange[] MergedRanges;
        public SheetSectionRecord[] ExpandableSections;
        public RowFormatRecord[] RowFormatSpans;
        public ColFormatRecord[] ColFormatSpans;
        public SheetPrintAreaRecord[] PrintAreas;
        public RowColVisibilityRecord[] RowColVisibility;
        public MatrixCellPresentationRecord[] SpreadsheetCells;
        public FormattedTextRecord[] FormattedText;
        public ImageGraphicRecord[] Images;
        public LineGraphicRecord[] Lines;
    }
}
