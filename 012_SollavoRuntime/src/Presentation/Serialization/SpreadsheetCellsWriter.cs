/*
 * Writes the grid cells of a sheet to a stream of raw values. Each cell's fields are written by
 * the sheet writer together with the uniform id cache.
 */
namespace Sollavo.Runtime.Presentation.Serialization
{
    public class SpreadsheetCellsWriter : Sollavo.Core.Collections.Serialization.MatrixItemWriterBase<RawValue, IMatrixCellPresentation>
    {
        private readonly Sollavo.Runtime.Structure.Forms.Common.UniformIdCache _uniformIdCache;

        public SpreadsheetCellsWriter(IStreamWriter<RawValue> writer, Sollavo.Runtime.Structure.Forms.Common.UniformIdCache uniformIdCache) : base(writer)
        {
            _uniformIdCache = uniformIdCache;
        }

        public override void WriteItem(Sollavo.Runtime.Presentation.IMatrixCellPresentation item)
        {
            // The start and end markers bracket one cell's fields and must stay paired.
            base.Writer.WriteDbgStart("MatrixCell");
            SheetPresentationStreamWriter.WriteCell(base.Writer, item, _uniformIdCache);
            base.Writer.WriteDbgEnd();
        }

        /// <summary>
        /// A merged range is written once, through its head cell. An unmerged cell is always
        /// written, but a 2x2 merge writes only one of its four cells.
        /// </summary>
        public override bool ShouldWriteItem(Sollavo.Runtime.Presentation.IMatrixCellPresentation item)
        {
            return !item.IsMerged || item.IsMergedHead;
        }
    }
}
