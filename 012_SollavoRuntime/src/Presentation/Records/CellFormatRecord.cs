/*
 * A cell format: alignment, word wrap, OCR alignment, pattern colors and style, and four border
 * ids. Borders are stored only as indexes and are resolved through BorderCache, which must be set
 * before any border property is read. Ordering and equality both go through
 * CellFormatComparer.Default, so equality stays consistent with ordering. Read and Write handle
 * the same fields in the same order, and that order is the binary layout.
 */
using System;
using System.IO;
using System.Windows;
using Sollavo.Core;
using Sollavo.Core.IO;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Presentation.Delta;

namespace Sollavo.Runtime.Presentation.Records
{
    public struct CellFormatRecord : IRecordReader, IRecordWriter, ICellFormat
    {
        #region Private data members

        /// <summary>
        /// Indexes into the border cache, not the borders themselves; they are serialized last,
        /// after the pattern fields.
        /// </summary>
        public int LeftBorderId;
        public int RightBorderId;
        public int TopBorderId;
        public int BottomBorderId;

        private int _index;
        private HorizontalAlignment _horizontalalignment;
        private VerticalAlignment _verticalalignment;
        private bool _wordwrap;
        private bool _ocralignment;
        private Color _patternbackgroundcolor;
        private Color _patternforegroundcolor;
        private CellPatternStyle _patternstyle;

        #endregion
        #region ICellFormat Members

        /// <summary>
        /// Settable only from outside and never serialized, so a record fresh from Read has no
        /// cache until a caller assigns one; as this is a struct, a copy taken before the
        /// assignment keeps its own unset cache.
        /// </summary>
        public IRecordItemCache<int, ICellBorder> BorderCache { private get; set; }

        public int CompareTo(ICellFormat other)
        {
            return CellFormatComparer.Default.Compare(this, other);
        }

        public bool Equals(ICellFormat other)
        {
            return CompareTo(other) == 0;
        }

        public ICellBorder LeftBorder
        {
            // Each access looks the border up again in BorderCache by its id; with the cache
            // unset, this throws a NullReferenceException.
            get { return this.BorderCache.GetItem(LeftBorderId); }
        }

        public ICellBorder RightBorder
        {
            get { return this.BorderCache.GetItem(RightBorderId); }
        }

        public ICellBorder TopBorder
        {
            get { return this.BorderCache.GetItem(TopBorderId); }
        }

        public ICellBorder BottomBorder
        {
            get { return this.BorderCache.GetItem(BottomBorderId); }
        }

        public int Index { get { return _index; } set { _index = value; } }

        public HorizontalAlignment HorizontalAlignment { get { return _horizontalalignment; } set { _horizontalalignment = value; } }

        public VerticalAlignment VerticalAlignment { get { return _verticalalignment; } set { _verticalalignment = value; } }

        public bool WordWrap { get { return _wordwrap; } set { _wordwrap = value; } }

        public bool OcrAlignment { get { return _ocralignment; } set { _ocralignment = value; } }

        public Color PatternBackgroundColor { get { return _patternbackgroundcolor; } set { _patternbackgroundcolor = value; } }

        public Color PatternForegroundColor { get { return _patternforegroundcolor; } set { _patternforegroundcolor = value; } }

        public CellPatternStyle PatternStyle { get { return _patternstyle; } set { _patternstyle = value; } }

        #endregion
        #region IRecordReader Members

        /// <summary>
        /// Reads the entity information from the reader.
        /// </summary>
        /// <param name="reader">The reader to read the information from.</param>
        public void Read(BinaryReader reader)
        {
            // Order must match Write exactly: index, both alignments, the two flags, the two ARGB
            // colors, pattern style, then the left, right, top and bottom border ids.
            _index = reader.Read7BitEncodedInt();
            _horizontalalignment = (HorizontalAlignment)reader.Read7BitEncodedInt();
            _verticalalignment = (VerticalAlignment)reader.Read7BitEncodedInt();
            _wordwrap = reader.ReadBoolean();
            _ocralignment = reader.ReadBoolean();
            // Colors are stored as raw 32-bit ARGB values and rebuilt with FromArgb.
            _patternbackgroundcolor = Color.FromArgb(reader.ReadUInt32());
            _patternforegroundcolor = Color.FromArgb(reader.ReadUInt32());
            _patternstyle = (CellPatternStyle) reader.Read7BitEncodedInt();
            LeftBorderId = reader.Read7BitEncodedInt();
            RightBorderId = reader.Read7BitEncodedInt();
            TopBorderId = reader.Read7BitEncodedInt();
            BottomBorderId = reader.Read7BitEncodedInt();
        }

        #endregion                                   

        #region IRecordWriter Members

        /// <summary>
        /// Writes the entity information into the writer.
        /// </summary>
        /// <param name="writer">The writer to write the information to.</param>
        public void Write(BinaryWriter writer)
        {
            // Any change to this order or field set changes the binary layout and needs the same
            // change in Read.
            writer.Write7BitEncodedInt(_index);
            writer.Write7BitEncodedInt((int)_horizontalalignment);
            writer.Write7BitEncodedInt((int)_verticalalignment);
            writer.Write(_wordwrap);
            writer.Write(_ocralignment);
            writer.Write(_patternbackgroundcolor.Argb);
            writer.Write(_patternforegroundcolor.Argb);
            writer.Write7BitEncodedInt((int)_patternstyle);
            writer.Write7BitEncodedInt(LeftBorderId);
            writer.Write7BitEncodedInt(RightBorderId);
            writer.Write7BitEncodedInt(TopBorderId);
            writer.Write7BitEncodedInt(BottomBorderId);
        }

        #endregion
    }
}
