/*
 * Fills the grid cells of a sheet from a stream of raw values. Each cell's fields are read by the
 * sheet reader, which is handed the form reader as well.
 */
namespace Sollavo.Runtime.Presentation.Serialization
{
    public class SpreadsheetCellsReader : Sollavo.Core.Collections.Serialization.MatrixItemReaderBase<RawValue, IMatrixCellPresentation>
    {
        private readonly FormPresentationStreamReader _formReader;

        private readonly SheetPresentationStreamReader _sheetReader;

        public SpreadsheetCellsReader(FormPresentationStreamReader formReader, SheetPresentationStreamReader sheetReader, IStreamReader<RawValue> reader, Sollavo.Runtime.Structure.Forms.Common.UniformIdCache uniformIdCache) : base(reader)
        {
            _formReader = formReader;
            _sheetReader = sheetReader;
        }

        /// <summary>
        /// The cell given is filled in place; nothing new is created here.
        /// </summary>
        public override void ReadItem(Sollavo.Runtime.Presentation.IMatrixCellPresentation item)
        {
            _sheetReader.ReadCell(base.Reader, item, _formReader);
        }
    }
}
