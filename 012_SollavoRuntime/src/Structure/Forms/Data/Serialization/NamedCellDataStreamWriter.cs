/*
 * Writes one named cell as a flags integer, followed by only the sections the flags announce.
 * Which sections appear is decided per cell in WriteItem, and metadata goes through the owning
 * FormsetDataStreamWriter's metadata writer.
 */
using System;
using Sollavo.Core.Collections.Serialization;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.ValueArray;
using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.Structure.Forms.Data.Serialization
{
    public class NamedCellDataStreamWriter : ItemProviderStreamWriterBase<RawValue, string, INamedCellData>
    {
        private readonly FormsetDataStreamWriter _owner;
        private readonly bool _saveCalcs;

        public NamedCellDataStreamWriter(FormsetDataStreamWriter owner, bool saveCalcs) :
            base(owner.Writer)
        {
            _owner = owner;
            _saveCalcs = saveCalcs;
        }

        public override void WriteKey(string key)
        {
            Writer.Write(key);
        }

        public override void WriteItem(INamedCellData cell)
        {
            CellContents whatToWrite = CellContents.None;
            // Metadata is included only when non-empty, and the entered value only when it is set.
            if (cell.MetadataValues.Count > 0)
            {
                whatToWrite |= CellContents.Metadata;
            }
            if (!cell.EnteredValue.IsUnset)
            {
                whatToWrite |= CellContents.EnteredValue;
            }
            // With saveCalcs, every calculated value is written. Otherwise only a cell-data array
            // with overrides, or one flagged as primary data, is written, and other calculated
            // values are left out.
            if (_saveCalcs)
            {
                whatToWrite |= CellContents.CalculatedValue;
            }
            else if (cell.CalculatedValue.IsCellDataArray())
            {
                ICellDataArray array = cell.CalculatedValue.ActualValue<ICellDataArray>();
                if ((array.HasOverrides) || (array.IsPrimaryDataArray))
                {
                    whatToWrite |= CellContents.CalculatedValue;
                }
            }

            // The flags go first so a reader knows which sections follow. For example, metadata
            // plus an entered value, without saveCalcs and with a non-array result, gives 0x1 |
            // 0x2 = 3, followed by the metadata and then the entered value.
            Writer.Write((int)whatToWrite);

            if ((whatToWrite & CellContents.Metadata) != 0)
            {
                _owner.MetadataWriter.Write(cell.MetadataValues);
            }

            if ((whatToWrite & CellContents.EnteredValue) != 0)
            {
                Writer.Write(cell.EnteredValue);
            }

            if ((whatToWrite & CellContents.CalculatedValue) != 0)
            {
                Writer.Write(cell.CalculatedValue);
            }
        }

        /// <summary>
        /// The bit values are stored in every cell record, so changing them breaks reading existing
        /// streams.
        /// </summary>
        [Flags]
        public enum CellContents
        {
            None = 0,
            Metadata = 0x0001,
            EnteredValue = 0x0002,
            CalculatedValue = 0x0004,
            ArrayOverrides = 0x0008,
        }
    }
}
