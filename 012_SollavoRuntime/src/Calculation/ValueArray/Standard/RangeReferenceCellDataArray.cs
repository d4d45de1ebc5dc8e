/*
 * Presents a block of a sheet's cells as an array of the live cell objects rather than their
 * values. The constructor can take the first row as column headers and narrow the range below it.
 * It then wraps the sheet's cells in an adapter and a sub-range view, and all reads, item creation
 * and clears pass through that view. Structural edits and renaming throw
 * InvalidOperationException, and several value-array members throw NotImplementedException, so the
 * array works only as a view of cells.
 */
namespace Sollavo.Runtime.Calculation.ValueArray.Standard;

using System;
using System.Collections.Generic;
using System.Linq;
using Core;
using Core.Matrix;
using Core.UniformId;
using Core.Values;
using Values;
using Runtime.Structure.Forms.Active;

public class RangeReferenceCellDataArray : ICellDataArray
{
    private readonly IActiveSheet           _sheet;
    private readonly string                 _uniqueName;
    private readonly bool                   _firstRowHasNames;
    /// <summary>
    /// Stays null unless the first row held names; ColumnNames then returns null and FindColumn
    /// returns -1.
    /// </summary>
    private readonly string[] _columnNames;
    private readonly IMatrix<ICellData>     _values;

    public RangeReferenceCellDataArray(IActiveSheet sheet, MatrixRange range, string uniqueName, bool firstRowHasNames)
    {
        _sheet            = sheet;
        _uniqueName       = uniqueName;
        _firstRowHasNames = firstRowHasNames;
        if (_firstRowHasNames)
        {
            // Headers come from the first row of the original range, before the range is shifted
            // down one row and shortened by one.
            _columnNames = range.RowAt(1).Cells.Select(StringFromCellPos).ToArray();
            range        = MatrixRange.Create(range.Cell1.Below, range.NumCols, range.NumRows - 1);
        }

        var sheetValues = _sheet.SpreadsheetCells;
        var matrixCell  = new ConvertingMatrixAdapter<IActiveMatrixCell, ICellData>(sheetValues, GetMatrixCell);
        _values = new MatrixSubRangeNormalized<ICellData>(matrixCell, range, false);
    }

    private string StringFromCellPos(MatrixPos pos)
    {
        var matrixCell = _sheet.SpreadsheetCells.GetItem(pos);
        if (matrixCell != null)
        {
            return _sheet.SpreadsheetCells.GetItem(pos).Value.AsString;
        }

        return string.Empty;
    }

    /// <summary>
    /// Identity conversion: each matrix item is the sheet cell object itself, not a copy of its
    /// value.
    /// </summary>
    private ICellData GetMatrixCell(MatrixPos pos, IActiveMatrixCell cell) => cell;

    public MatrixRange Range => _values.Range;

    /// <summary>
    /// Sizes come from the narrowed range, so a header row is never counted.
    /// </summary>
    public int NumRows => _values.Range.NumRows;

    public int NumCols => _values.Range.NumCols;

    public string Name => _uniqueName;

    public IList<string> ColumnNames => _columnNames;

    public bool IsPrimaryDataArray => false;

    public bool IsCellDataArray => true;

    public int AutoNumberColumn => -1;

    public bool HasAutoNumberColumn => false;

    public IUniformId ContainerUniformId => _sheet.UniformId;

    public IRowAssociations RowAssociations => throw new NotImplementedException();

    public IValueArray ValueArray => throw new NotImplementedException();

    public int FindColumn(string name)
    {
        // Returns -1 when absent, where RangeReferenceArray returns 0. A match gives the 1-based
        // column, so a match on the second header returns 2.
        if (_columnNames == null || _columnNames.Length == 0)
        {
            return -1;
        }

        for (int i = 0; i < _columnNames.Length; i++)
        {
            if (_columnNames[i].Equals(name, StringComparison.OrdinalIgnoreCase))
            {
                return i + 1;
            }
        }
        return -1;
    }

    public void SetColumnName(int column, string name)
    {
        throw new InvalidOperationException();
    }

    public void InsertRows(int row, int count = 1)
    {
        throw new InvalidOperationException();
    }

    public void DeleteRows(int row, int count = 1)
    {
        throw new InvalidOperationException();
    }

    public void InsertColumns(int column, int count = 1)
    {
        throw new InvalidOperationException();
    }

    public void DeleteColumns(int column, int count = 1)
    {
        throw new InvalidOperationException();
    }

    public bool UsesLazyEvaluation => false;

    public ICellData GetItem(MatrixPos position) => _values.GetItem(position, true);

    /// <summary>
    /// Delegated to the sub-range view, which reports through created whether a new item was made.
    /// </summary>
    public ICellData GetOrCreateItem(MatrixPos position, out bool created) => _values.GetOrCreateItem(position, out created);

    public IEnumerable<ICellData> Items => _values.Items;

    public IEnumerable<ICellData> ItemsInRange(MatrixRange subRange) => _values.ItemsInRange(subRange);

    public IEnumerable<IItemWithMatrixPos<ICellData>> ItemsWithPosition(MissingItemHandling missingItemHandling) =>
        _values.ItemsWithPosition(missingItemHandling);

    public IEnumerable<IItemWithMatrixPos<ICellData>> ItemsInRangeWithPosition(MatrixRange subRange, MissingItemHandling missingItemHandling) =>
        _values.ItemsInRangeWithPosition(subRange, missingItemHandling);

    /// <summary>
    /// Unlike the structural edits, clearing is allowed and goes through the same view as reads.
    /// </summary>
    public void Clear() => _values.Clear();

    public void ClearRange(MatrixRange range) => _values.ClearRange(range);

    public IValueArray Inner => throw new NotImplementedException();

    public bool HasOverrides => throw new NotImplementedException();

    public IValueArrayIndirectReference IndirectReference { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

    /// <summary>
    /// This array keeps no cache of its own, so there is nothing to reset.
    /// </summary>
    public void ResetCache()
    {
    }
}
