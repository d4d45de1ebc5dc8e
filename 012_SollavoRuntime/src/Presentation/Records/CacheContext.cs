/*
 * Resolves the integer indexes stored in a FormPresentationRecord into border, format and
 * uniform-id objects, serving each kind through an explicit IRecordItemCache implementation. The
 * constructor decodes the packed uniform-id table once and then empties the record's byte array.
 * Text and value formats are converted from their records on first request and memoized by index.
 * Cell formats and borders come straight from the record's arrays. The Get*Format methods can also
 * take an index into the format tuples, which is first mapped to that component's own index.
 */
using System.Collections.Generic;
using System.IO;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data.Serialization;

namespace Sollavo.Runtime.Presentation.Records
{
    internal class CacheContext : IRecordItemCache<int, ICellBorder>, 
        IRecordItemCache<int, ICellFormat>, 
        IRecordItemCache<int, TextFormat>,
        IRecordItemCache<int, ValueFormat>, 
        IRecordItemCache<int, IUniformId>
    {
        private readonly FormPresentationRecord _record;
        private readonly UniformIdCache _idCache = new UniformIdCache();
        private readonly Dictionary<int, TextFormat> _textFormats = new Dictionary<int, TextFormat>();
        private readonly Dictionary<int, ValueFormat> _valueFormats = new Dictionary<int, ValueFormat>();

        public CacheContext(FormPresentationRecord record)
        {
            _record = record;
            // The id table names its axes by number (a bound cell's are the formset's): they must
            // be registered first, as when the static calcs are read.
            _ = FormsetUniformIdAxis.Formset;
            using (var rs = new MemoryStream(_record.UniformIds))
                _idCache.ReadTableFromStream(new PackedBinaryStreamReader(rs, null, null));
            // Clears the raw table after decoding; from here on ids are served only from _idCache,
            // and another CacheContext built on this record would find no id data to read.
            _record.UniformIds = new byte[0];
        }

        ICellBorder IRecordItemCache<int, ICellBorder>.GetItem(int index)
        {
            return _record.Borders[index];
        }

        ICellFormat IRecordItemCache<int, ICellFormat>.GetItem(int index)
        {
            return GetCellFormat(index);
        }

        IUniformId IRecordItemCache<int, IUniformId>.GetItem(int index)
        {
            return GetUniformId(index);
        }

        TextFormat IRecordItemCache<int, TextFormat>.GetItem(int index)
        {
            return GetTextFormat(index);
        }

        ValueFormat IRecordItemCache<int, ValueFormat>.GetItem(int index)
        {
            return GetValueFormat(index);
        }

        private static TextFormat ConvertTextFormat(TextFormatRecord format)
        {
            return new TextFormat(format.Weight, format.Size, format.Family, format.Italic, format.Underline, format.Strikethrough, format.Stretch, format.TextColor);
        }

        private static ValueFormat ConvertValueFormat(ValueFormatRecord valueFormat)
        {
            return new ValueFormat(valueFormat.Format, valueFormat.ValueFormatType);
        }

        /// <summary>
        /// Memoizes create(index) by index: on a miss it builds the item and stores it, so later
        /// calls for the same index return that same instance.
        /// </summary>
        private static T LookupItem<T>(IDictionary<int, T> lookup, int index, System.Func<int, T> create)
        {
            T item;
            if (lookup.TryGetValue(index, out item))
                return item;

            item = create(index);
            lookup[index] = item;
            return item;
        }

        public IUniformId GetUniformId(int index)
        {
            return _idCache.GetId(index);
        }

        public ICellFormat GetCellFormat(int index, bool indexIsFormatTupleIndex = false)
        {
            // With the flag set, index selects a format tuple and that tuple's CellFormat field is
            // the real index; e.g. tuple 3 holding CellFormat 7 returns CellFormats[7].
            if (indexIsFormatTupleIndex)
                index = _record.FormatTuples[index].CellFormat;

            return _record.CellFormats[index];
        }

        public ValueFormat GetValueFormat(int index, bool indexIsFormatTupleIndex = false)
        {
            if (indexIsFormatTupleIndex)
                index = _record.FormatTuples[index].ValueFormat;

            return LookupItem(_valueFormats, index, i => ConvertValueFormat(_record.ValueFormats[i]));
        }

        public TextFormat GetTextFormat(int index, bool indexIsFormatTupleIndex = false)
        {
            if (indexIsFormatTupleIndex)
                index = _record.FormatTuples[index].TextFormat;

            return LookupItem(_textFormats, index, i => ConvertTextFormat(_record.TextFormats[i]));
        }
    }
}
