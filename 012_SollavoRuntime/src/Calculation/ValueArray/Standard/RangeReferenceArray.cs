/*
 * Exposes a rectangular block of a sheet's cells as a read-only value array. It reads raw values
 * through an adapter that turns absent cells into the empty value, wrapped in a sub-range view of
 * the block. One constructor gives the array a single named column and can turn a one-row range
 * into a column. The other can take the first row as column headers and drop it from the data. Row
 * associations map each array row back to its sheet row's unique id under the given name.
 */
namespace Sollavo.Runtime.Calculation.ValueArray.Standard;

using System;
using System.Collections.Generic;
using System.Linq;
using Core.Matrix;
using Core.UniformId;
using Core.Values;
using Runtime.Structure.Forms.Active;
using Values;

public class RangeReferenceArray : DerivedArrayBase, IRowAssociations
{
    private readonly IMatrix<RawValue> _values;
    private readonly IActiveSheet      _sheet;
    private readonly string            _uniqueName;
    private readonly bool              _firstRowHasNames;
    private readonly int               _firstSheetRow;
    /// <summary>
    /// Not readonly: it stays null when no names are given and is then filled on first read of
    /// ColumnNames.
    /// </summary>
    private          IList<string>     _columnNames;

    public RangeReferenceArray(IActiveSheet sheet, MatrixRange range, string uniqueName, string singleColumnName, bool transpose1DToColumn)
    {
        _sheet       = sheet;
        _uniqueName  = uniqueName;
        _firstRowHasNames = false;
        _columnNames = new[] { singleColumnName };
        _firstSheetRow = range.Cell1.Row;
        var sheetValues = _sheet.SpreadsheetCells;
        var matrixCellRef = new ConvertingMatrixAdapter<IActiveMatrixCell, RawValue>(sheetValues, GetMatrixCellValue);
        _values      = new MatrixSubRangeNormalized<RawValue>(matrixCellRef, range, false);
        // Only a 1D range with more than one column, that is a single row, is transposed; a 1-by-4
        // range becomes 4 rows by 1 column.
        if (transpose1DToColumn && range.Is1D() && range.NumCols != 1)
        {
            _values = new MatrixTransposed<RawValue>(_values);
        }
    }

    public RangeReferenceArray(IActiveSheet sheet, MatrixRange range, string uniqueName, bool firstRowHasNames)
    {
        _sheet            = sheet;
        _uniqueName       = uniqueName;
        _firstRowHasNames = firstRowHasNames;
        if (_firstRowHasNames)
        {
            // Header names are read from the range's first row before narrowing. The data range
            // then starts one row lower with one row fewer, so a 5-row range yields 4 data rows.
            _columnNames = range.RowAt(1).Cells.Select(StringFromCellPos).ToArray();
            range = MatrixRange.Create(range.Cell1.Below, range.NumCols, range.NumRows - 1);
        }

        var sheetValues = _sheet.SpreadsheetCells;
        var matrixCellRef = new ConvertingMatrixAdapter<IActiveMatrixCell, RawValue>(sheetValues, GetMatrixCellValue);
        _values = new MatrixSubRangeNormalized<RawValue>(matrixCellRef, range, false);
        // Taken after narrowing, so data row 1 maps to the sheet row just under the headers.
        _firstSheetRow = range.Cell1.Row;
    }

    private string StringFromCellPos(MatrixPos pos)
    {
        var matrixCell = _sheet.SpreadsheetCells.GetItem(pos);
        if (matrixCell != null)
        {
            return RuntimeValue.FromRawValue(_sheet.SpreadsheetCells.GetItem(pos).Value).AsString;
        }

        return string.Empty;
    }

    private static RawValue GetMatrixCellValue(MatrixPos pos, IActiveMatrixCell cell) =>
        cell != null ? cell.Value : RuntimeValueProxy.Empty;

    public override IEnumerable<RawValue> Items => _values.Items;

    public override IList<string> ColumnNames
    {
        get
        {
            if (_columnNames == null)
            {
                // Built once on first access from the current column count and cached from then
                // on.
                _columnNames = new EmptyNameColumnNameList(NumCols);
            }
            return _columnNames;
        }
    }

    /// <summary>
    /// Case-insensitive; IndexOf gives -1 when absent, so the result is a 1-based column number, or
    /// 0 when no column has that name.
    /// </summary>
    public override int FindColumn(string name) => ColumnNames.IndexOf(name, StringComparison.OrdinalIgnoreCase) + 1;

    public override MatrixRange Range => _values.Range;

    public override RawValue GetItem(MatrixPos position) => _values.GetItem(position);

    public override IEnumerable<RawValue> ItemsInRange(MatrixRange subRange) => _values.ItemsInRange(subRange);

    public override IEnumerable<IItemWithMatrixPos<RawValue>> ItemsWithPosition(MissingItemHandling missingItemHandling) =>
        _values.ItemsWithPosition(missingItemHandling);

    public override IEnumerable<IItemWithMatrixPos<RawValue>> ItemsInRangeWithPosition(MatrixRange subRange, MissingItemHandling missingItemHandling) =>
        _values.ItemsInRangeWithPosition(subRange, missingItemHandling);

    public override int NumRows => _values.NumRows;

    public override int NumCols => _values.NumCols;

    public override IRowAssociations RowAssociations => this;

    int IRowAssociations.NumRows => NumRows;

    /// <summary>
    /// rowNum is 1-based within the data: with data starting at sheet row 10, row 3 maps to sheet
    /// row 12, whose unique id the sheet finds or creates.
    /// </summary>
    RowAssociation IRowAssociations.AssociatedRow(int rowNum) => new RowAssociation(_uniqueName, _sheet.FindOrCreateRowUniqueId(_firstSheetRow + rowNum - 1));
}
