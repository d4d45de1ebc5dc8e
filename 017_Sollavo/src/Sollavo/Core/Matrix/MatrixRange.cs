using System;
using System.Collections.Generic;
using System.Linq;


namespace Sollavo.Core.Matrix
{
    using System.Runtime.Serialization;

    /// <summary>
    /// MatrixRange
    /// 
    /// Represents a range in a matrix.
    /// </summary>
    [DataContract]
    public struct MatrixRange  : IHasRowsAndColumns, IComparable<MatrixRange>, IComparable, IEquatable<MatrixRange>
    {

        /// <summary>
        /// Nothing here or in the constructors reorders the corners. Sizes, iterators, Contains and
        /// Intersection all assume Cell1 is upper-left and Cell2 is lower-right, so callers must
        /// pass the corners in that order. The DataMember Order values fix Cell1 before Cell2 in
        /// serialized output.
        /// </summary>
        [DataMember(Order = 1)]
        public MatrixPos Cell1;

        [DataMember(Order = 2)]
        public MatrixPos Cell2;
        
        /// <summary>
        /// Construct from a string representation of a range.
        /// </summary>
        /// <param name="reference">
        /// String representation of the range, i.e "A1:B5", "A$1:B5", "$A$1:$B$25"
        /// </param>
        public MatrixRange(string reference)
        {
            // A struct constructor may assign this as a whole. Parse throws ArgumentException on
            // bad input, so use TryParse where failure is expected.
            this = Parse(reference);
        }

        /// <summary>
        /// Construct a range from a single cell
        /// </summary>
        /// <param name="row">Row offset</param>
        /// <param name="column">Column offset</param>
        public MatrixRange(int row, int column)
        {
            Cell1 = new MatrixPos(row, column);
            Cell2 = new MatrixPos(row, column);
        }

        /// <summary>
        /// Construct a range between two cells.
        /// </summary>
        /// <param name="row1">Row offset of Cell1</param>
        /// <param name="column1">Column offset of Cell1</param>
        /// <param name="row2">Row offset of Cell2</param>
        /// <param name="column2">Column offset of Cell2</param>
        public MatrixRange(int row1, int column1, int row2, int column2)
        {
            Cell1 = new MatrixPos(row1, column1);
            Cell2 = new MatrixPos(row2, column2);
        }
        

        /// <summary>
        /// Construct a range between two cells.
        /// </summary>
        /// <param name="cell1">First cell</param>
        /// <param name="cell2">Second cell</param>
        public MatrixRange(MatrixPos cell1, MatrixPos cell2)
        {
            Cell1 = cell1;
            Cell2 = cell2;
        }

        /// <summary>
        /// Construct a range from a single cell
        /// </summary>
        /// <param name="cell">Cell</param>
        public MatrixRange(MatrixPos cell)
        {
            Cell1 = cell;
            Cell2 = cell;
        }


        /// <summary>
        /// Row offset of the first cell in the range.
        /// </summary>
        public int Row1 { get { return Cell1.Row; } }

        /// <summary>
        /// Row offset of the second cell in the range.
        /// </summary>
        public int Row2 { get { return Cell2.Row; } }

        /// <summary>
        /// Column offset of the first cell in the range.
        /// </summary>
        public int Column1 { get { return Cell1.Column; } }

        /// <summary>
        /// Column offset of the second cell in the range.
        /// </summary>
        public int Column2 { get { return Cell2.Column; } }

        /// <summary>
        /// True if the range is invalid.
        /// </summary>
        public bool Invalid { get { return Cell1.Invalid || Cell2.Invalid; } }

        /// <summary>
        /// Return an invalid range.
        /// </summary>
        public static MatrixRange InvalidRange { get { return new MatrixRange(0, 0, -1, -1); } }

        /// <summary>
        /// Return the maximum range
        /// </summary>
        public static MatrixRange Max { get { return new MatrixRange(1, 1, 65536, 65536); } }

        /// <summary>
        /// Returns an IEnumerable over all cells in the matrix, in row-column order.
        /// </summary>
        public IEnumerable<MatrixPos> Cells
        {
            // Iterators declared in a struct work on a copy of this, taken when the getter is
            // called. Later writes to Cell1 or Cell2 on the original do not affect an enumeration
            // already obtained. The same holds for the other iterator properties.
            get
            {
                // The row is the outer loop, so cells come out row-major. This is the order CellAt
                // and IncrementCellPos follow. When Row1 > Row2 or Column1 > Column2, nothing is
                // yielded.
                for (var r = Row1; r <= Row2; r++)
                {
                    for (var c = Column1; c <= Column2; c++)
                    {
                        yield return new MatrixPos(r, c);
                    }
                }
            }
        }

        /// <summary>
        /// Returns an IEnumerable over cells in the left-most column of the matrix
        /// </summary>
        public IEnumerable<MatrixPos> LeftColCells
        {
            get
            {
                for (var r = Row1; r <= Row2; r++)
                {
                    yield return new MatrixPos(r, Column1);
                }
            }
        }

        /// <summary>
        /// Returns an IEnumerable over cells in the right-most column of the matrix
        /// </summary>
        public IEnumerable<MatrixPos> RightColCells
        {
            get
            {
                for (var r = Row1; r <= Row2; r++)
                {
                    yield return new MatrixPos(r, Column2);
                }
            }
        }

        /// <summary>
        /// Returns an IEnumerable over cells in the top-most row of the matrix
        /// </summary>
        public IEnumerable<MatrixPos> TopRowCells
        {
            get
            {
                for (var c=Column1; c<=Column2; c++)
                {
                    yield return new MatrixPos(Row1, c);
                }
            }
        }

        /// <summary>
        /// Returns an IEnumerable over cells in the bottom-most row of the matrix
        /// </summary>
        public IEnumerable<MatrixPos> BottomRowCells
        {
            get
            {
                for (var c = Column1; c <= Column2; c++)
                {
                    yield return new MatrixPos(Row2, c);
                }
            }
        }

        /// <summary>
        /// Return the number of cells covered by the range.  This will be NumRows*NumCols
        /// </summary>
        public Int32 NumberOfCells { get { return NumRows * NumCols; } }

        /// <summary>
        /// True if Cell1 equals Cell2
        /// </summary>
        public bool IsSingleCell { get { return Cell1 == Cell2; } }

        /// <summary>
        /// Numer of rows in the range. <see cref="Row2"/> -  <see cref="Row1"/> + 1
        /// </summary>
        public int NumRows { get { return Cell2.Row - Cell1.Row + 1; } }

        /// <summary>
        /// Number of columns in the range. <see cref="Column2"/> - <see cref="Column1"/> + 1
        /// </summary>
        public int NumCols { get { return Cell2.Column - Cell1.Column + 1; } }

        /// <summary>
        /// Returns an IEnumerable over all row offsets in the range.
        /// </summary>
        public IEnumerable<int> RowIndices
        {
            get
            {
                for (var r = Row1; r <= Row2; r++)
                {
                    yield return r;
                }
            }
        }

        /// <summary>
        /// Returns an IEnumerable over all column offsets in the range.
        /// </summary>
        public IEnumerable<int> ColumnIndices
        {
            get
            {
                for (var c = Column1; c <= Column2; c++)
                {
                    yield return c;
                }
            }
        }

        /// <summary>
        /// Return an IEnumerable over the MatrixRange that corresponds to each row.
        /// </summary>
        public IEnumerable<MatrixRange> RowRanges
        {
            get
            {
                for(var r=Row1;r<=Row2;r++)
                {
                    yield return new MatrixRange(r, Column1, r, Column2);
                }
            }
        }

        /// <summary>
        /// Return an IEnumerable over the MatrixRanges for each column.
        /// </summary>
        public IEnumerable<MatrixRange> ColumnRanges
        {
            get
            {
                for (var c = Column1; c <= Column2; c++)
                {
                    yield return new MatrixRange(Row1, c, Row2, c);
                }
            }
        }

        /// <summary>
        /// <see cref="Cell1"/>
        /// </summary>
        public MatrixPos UpperLeftCell { get { return Cell1; } }

        /// <summary>
        /// <see cref="Cell2"/>
        /// </summary>
        public MatrixPos LowerRightCell { get { return Cell2; } }

        /// <summary>
        /// Cell at Row2, Column1.
        /// </summary>
        public MatrixPos LowerLeftCell { get { return new MatrixPos(Row2, Column1); } }

        /// <summary>
        /// Cell at Row1, Column2
        /// </summary>
        public MatrixPos UpperRightCell { get { return new MatrixPos(Row1, Column2); } }

        /// <summary>
        /// Compare ranges by comparing <see cref="UpperLeftCell"/>, then <see cref="LowerRightCell"/> cells.
        /// </summary>
        /// <param name="obj">Other range</param>
        /// <returns>
        /// -1, 0, 1 if this range is <,==.> obj
        /// 
        /// There is a degree of arbitrariness to what "greater than" or "less than" means.
        /// </returns>
        int IComparable.CompareTo(object obj)
        {
            // The boxed value is unboxed and compared by the typed CompareTo, so both overloads
            // order ranges the same way.
            if (obj is MatrixRange) { return this.CompareTo((MatrixRange)obj); }
            // Null and values of any other type throw here rather than sorting first or last.
            throw new System.InvalidOperationException("Cannot compare MatrixRange to this type");
        }

        /// <summary>
        /// Compare ranges by comparing <see cref="UpperLeftCell"/>, then <see cref="LowerRightCell"/> cells.
        /// </summary>
        /// <param name="other">Other range</param>
        /// <returns>
        /// -1, 0, 1 if this range is <,==.> obj
        /// 
        /// There is a degree of arbitrariness to what "greater than" or "less than" means.
        /// </returns>
        public int CompareTo(MatrixRange other)
        {
            // Ordering is by Cell1 first and by Cell2 only on a tie. Equals depends on this
            // returning 0 exactly when both corners match.
            var result = this.Cell1.CompareTo(other.Cell1);
            if (result!=0) { return result; }
            return this.Cell2.CompareTo(other.Cell2);
        }

        /// <summary>
        /// Ranges are equal when comparing <see cref="UpperLeftCell"/>, then <see cref="LowerRightCell"/> cells yields 0.
        /// </summary>
        /// <param name="other">Other range</param>
        /// <returns>
        /// True if both ranges have the same cells.
        /// </returns>
        public bool Equals(MatrixRange other)
        {
            return CompareTo(other) == 0;
        }

        /// <summary>
        /// Parse a MatrixRange from a String.
        /// Cell-references can be absolute or relative.
        /// We do not care about the difference for ranges.
        /// The following are all the same:
        ///  * $A$2:$B$3
        ///  * A2:B3
        ///  * A$2:B$3
        ///  * $A2:$B3
        /// </summary>
        /// <param name="from">string representation of a range.</param>
        /// <returns>new instance of MatrixRange</returns>
        public static MatrixRange Parse(string from)
        {
            MatrixRange rangeToSet;
            if (!MatrixReferenceParser.StringToRef(from, out rangeToSet, true))
            {
                throw new ArgumentException("Unable to parse MatrixRange");
            }
            return rangeToSet;
        }

        /// <summary>
        /// Create a range anchored at upperLeft of width (width in columns), height (height in rows)
        /// </summary>
        /// <param name="upperLeft">upper left cell</param>
        /// <param name="width">width of range</param>
        /// <param name="height">height of range</param>
        /// <returns>new range</returns>
        public static MatrixRange Create(MatrixPos cell1, MatrixPos cell2)
        {
            return new MatrixRange(cell1, cell2);
        }

        public static MatrixRange Create(MatrixPos upperLeft, int width, int height)
        {
            // Offset takes the row delta first, so height goes before width. B2 with width 3 and
            // height 2 gives B2:D3. A width or height of 0 gives a range with zero columns or
            // rows, and no cells.
            return new MatrixRange(upperLeft, upperLeft.Offset(height - 1, width - 1));
        }

        /// <summary>
        /// Create a range anchored at upperLeft of width (width in columns), height (height in rows)
        /// </summary>
        /// <param name="upperLeft">upper left cell in A1 format</param>
        /// <param name="width">width of range</param>
        /// <param name="height">height of range</param>
        /// <returns>new range</returns>
        public static MatrixRange Create(string upperLeft, int width, int height)
        {
            return MatrixRange.Create(MatrixPos.Parse(upperLeft), width, height);
        }

        /// <summary>
        /// Parse a range
        /// Cell-references can be absolute or relative.
        /// We do not care about the difference for ranges.
        /// The following are all the same:
        ///  * $A$2:$B$3
        ///  * A2:B3
        ///  * A$2:B$3
        ///  * $A2:$B3
        /// </summary>
        /// <param name="from">string to parse</param>
        /// <param name="range">range we parse</param>
        /// <returns>True if parsed, false otherwise</returns>
        public static bool TryParse(string from, out MatrixRange range)
        {
            return MatrixReferenceParser.StringToRef(from, out range, true);
        }
        
        
        public static bool operator==(MatrixRange a, MatrixRange b)
        {
            return a.Cell1 == b.Cell1 && a.Cell2==b.Cell2;
        }

        public static bool operator!=(MatrixRange a, MatrixRange b)
        {
            // This must stay the exact negation of operator ==.
            return a.Cell1 != b.Cell1 || a.Cell2 != b.Cell2;
        }

        public static bool operator<(MatrixRange a, MatrixRange b)
        {
            return a.CompareTo(b) < 0;
        }

        public static bool operator >(MatrixRange a, MatrixRange b)
        {
            return a.CompareTo(b) > 0;
        }

        public override bool Equals(object obj)
        {
            // Null and other types give false and do not throw.
            if (!(obj is MatrixRange)) { return false; }
            return this ==(MatrixRange) obj;
        }

        public override int GetHashCode()
        {
            // Equal ranges have equal corners, so they always hash alike, which is what Equals
            // requires. XOR is symmetric, so swapping the corners gives the same hash.
            return Cell1.GetHashCode() ^ Cell2.GetHashCode();
        }

        /// <summary>
        /// Returns true iff pos is in the upper left to lower right cell bounds of range.
        /// </summary>
        /// <param name="pos">Position to check</param>
        public bool Contains(MatrixPos pos)
        {
            // Every bound is inclusive. For a range whose corners are reversed, this is never
            // true.
            return Row1 <= pos.Row && Row2 >= pos.Row && Column1 <= pos.Column && Column2 >= pos.Column;
        }

        /// <summary>
        /// Returns true iff 'other' is completely contained within 'this' range.
        /// </summary>
        /// <param name="other">Range to check</param>
        public bool Contains(MatrixRange other)
        {
            // Every bound is inclusive, so a range contains itself.
            return Row1 <= other.Row1 && Row2 >= other.Row2 && Column1 <= other.Column1 && Column2 >= other.Column2;
        }

        /// <summary>
        /// Return the inersection of this range with another. Will return InvalidRange
        /// if there is no intersection.
        /// </summary>
        /// <param name="other">Range to intersect with this</param>
        /// <returns>Intersection or MatrixRange.InvalidRange</returns>
        public MatrixRange Intersection(MatrixRange other)
        {
            bool none = false;
            
            // Take the larger start and smaller end on each axis. For A1:C3 and B2:D4 this gives
            // rows 2..3 and columns 2..3, which is B2:C3. Bounds are inclusive, so ranges that
            // share just one row or column still intersect.
            int newc1 = Column1 > other.Column1 ? Column1 : other.Column1;

            int newc2 = Column2 < other.Column2 ? Column2 : other.Column2;
            none |= newc1 > newc2;

            int newr1 = Row1 > other.Row1 ? Row1 : other.Row1;

            int newr2 = Row2 < other.Row2 ? Row2 : other.Row2;
            none |= newr1 > newr2;

            // A gap on either axis alone makes the ranges disjoint.
            if (none)
            {
                return MatrixRange.InvalidRange;
            }
            else
            {
                return new MatrixRange(newr1, newc1, newr2, newc2);
            }
        }

        /// <summary>
        /// The smallest range holding both this range and the other.
        /// </summary>
        public MatrixRange Union(MatrixRange other)
        {
            return new MatrixRange(Math.Min(Row1, other.Row1), Math.Min(Column1, other.Column1),
                                   Math.Max(Row2, other.Row2), Math.Max(Column2, other.Column2));
        }

        /// <summary>
        /// Return true if the intersection isn't invalid
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Intersects(MatrixRange other)
        {
            // This uses the same bounds as Intersection but builds no range, and it returns as
            // soon as the rows fail to overlap.
            var newR1 = Row1 > other.Row1 ? Row1 : other.Row1;
            var newR2 = Row2 < other.Row2 ? Row2 : other.Row2;

            if (newR1 > newR2)
            {
                return false;
            }

            var newC1 = Column1 > other.Column1 ? Column1 : other.Column1;
            var newC2 = Column2 < other.Column2 ? Column2 : other.Column2;

            if (newC1 > newC2)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Return true if this range intersects other but the intersection is not the whole of other
        /// </summary>
        public bool PartiallyContains(MatrixRange other)
        {
            bool none = false;

            int newc1 = Column1 > other.Column1 ? Column1 : other.Column1;

            int newc2 = Column2 < other.Column2 ? Column2 : other.Column2;
            none |= newc1 > newc2;

            int newr1 = Row1 > other.Row1 ? Row1 : other.Row1;

            int newr2 = Row2 < other.Row2 ? Row2 : other.Row2;
            none |= newr1 > newr2;

            // This is false when the ranges are disjoint and false when this range fully contains
            // other. It is true for an overlap such as A1:B2 with B2:C3, where the overlap is B2
            // and not all of other. It is also true when other strictly encloses this range.
            return !none && (
                newr1 != other.Row1 ||
                newr2 != other.Row2 ||
                newc1 != other.Column1 ||
                newc2 != other.Column2);
        }

        /// <summary>
        /// Produce a string that represents this range.
        /// </summary>
        /// <returns>
        /// Representation of this range as a string.
        /// </returns>
        public override string ToString()
        {
            // The output is always two cell texts joined by a colon, even for a single-cell range.
            return Cell1 + ":" + Cell2;
        }

        /// <summary>
        /// Produce a string representing a range of MatrixPos after applying the given absoluteness transformers.
        /// </summary>
        /// <param name="row1Abs">Absoluteness of Cell1's row</param>
        /// <param name="col1Abs">Absoluteness of Cell1's column</param>
        /// <param name="row2Abs">Absoluteness of Cell2's row</param>
        /// <param name="col2Abs">Absoluteness of Cell2's column</param>
        /// <returns>String representation of this range with the givenQABs</returns>
        public string ToString(bool row1Abs, bool col1Abs, bool row2Abs, bool col2Abs)
        {
            return Cell1.ToString(row1Abs, col1Abs) + ":" + Cell2.ToString(row2Abs, col2Abs);
        }

        /// <summary>
        /// Returns a new MatrixRange equal to this one, except each cell reference has been displaced by the given offset.
        /// <seealso cref="MatrixPos.Offset"/>
        /// </summary>
        /// <param name="rowOffset">Amount to displace on the row</param>
        /// <param name="colOffset">Amount to displace on the column</param>
        /// <returns>New range offset by (rowOffset, colOffset) from this.</returns>
        public MatrixRange Offset(int rowOffset, int colOffset)
        {
            // Both corners shift by the same amount, so the size is unchanged.
            return new MatrixRange() { Cell1 = Cell1.Offset(rowOffset, colOffset), Cell2 = Cell2.Offset(rowOffset, colOffset) };
        }

        /// <summary>
        /// Return a new range like 'this' only translated so Cell1 is in the proper location.
        /// </summary>
        /// <param name="newUpperLeftPosition">First cell for new range</param>
        /// <returns>New range.</returns>
        public MatrixRange TranslateUpperLeftTo(MatrixPos newUpperLeftPosition)
        {
            // Cell2 moves by the same delta as Cell1, so the size is kept. B2:C4 moved to D5
            // shifts by 3 rows and 2 columns, giving D5:E7.
            return new MatrixRange() { Cell1=newUpperLeftPosition, Cell2=Cell2.Offset(newUpperLeftPosition.Row-Cell1.Row, newUpperLeftPosition.Column-Cell1.Column) };
        }

        /// <summary>
        /// Produce a new range in which all cell references are adjusted so that newOrigin is the new origin.
        /// </summary>
        /// <param name="newOrigin">Where to set the new origin in the new range</param>
        /// <returns>New MatrixRange</returns>
        public MatrixRange MapRelativeTo(MatrixPos newOrigin)
        {
            return new MatrixRange() { Cell1 = Cell1.MapRelativeTo(newOrigin), Cell2 = Cell2.MapRelativeTo(newOrigin) };
        }

        /// <summary>
        /// Produce a new range in which all cell references are adjusted so that the org origin is now
        /// displaced by the deltaPosition.
        /// </summary>
        /// <param name="positionForA1">Where to locate the origin</param>
        /// <returns>New MatrixRange</returns>
        public MatrixRange MapOriginTo(MatrixPos positionForA1)
        {
            return new MatrixRange() { Cell1 = Cell1.MapOriginTo(positionForA1), Cell2 = Cell2.MapOriginTo(positionForA1) };
        }


        /// <summary>
        /// Produce a new range in which all cell references are adjusted so that newOrigin is the new origin.
        /// </summary>
        /// <param name="newOrigin">Where to set the new origin in the new range.  This will be the new range's Cell1.</param>
        /// <returns>New MatrixRange</returns>
        public MatrixRange MapRelativeTo(MatrixRange newOrigin)
        {
            // Only Cell1 of the argument is used; its size is ignored.
            return MapRelativeTo(newOrigin.Cell1);
        }

        /// <summary>
        /// Produce a new range in which all cell references are adjusted so that the org origin is now
        /// displaced by the deltaPosition.
        /// </summary>
        /// <param name="positionForA1">Where to locate the origin.  This will be the new range's Cell1.</param>
        /// <returns>New MatrixRange</returns>
        public MatrixRange MapOriginTo(MatrixRange positionForA1)
        {
            // Only Cell1 of the argument is used; its size is ignored.
            return MapOriginTo(positionForA1.Cell1);
        }

        /// <summary>
        /// Return the cell at the iIndex position.  iIndex is calculated from the left to right, top to bottom.
        /// </summary>
        /// <param name="index">index of cell</param>
        /// <returns>Cell at given index.</returns>
        public MatrixPos CellAt(int index)
        {
            // The index is zero-based and row-major. For B2:D3 (3 columns), index 4 gives row
            // 4/3+2 = 3 and column 4%3+2 = 3, which is C3. A range with zero columns makes the
            // division throw DivideByZeroException.
            return new MatrixPos(index / NumCols + Row1, index % NumCols + Column1);
        }

        /// <summary>
        /// Return an enumerator that iterates over all positions in the range given by the parameters.
        /// </summary>
        public static IEnumerable<MatrixPos> PositionIterator(int row1, int col1, int row2, int col2)
        {
            var matrixRange = new MatrixRange(row1, col1, row2, col2);
            return matrixRange.Cells;
        }
        
        /// <summary>
        /// Return an enumerator that iterates over all positions in the range given by the parameters.
        /// 
        /// Does not rely on this range.
        /// </summary>        
        public static IEnumerable<MatrixPos> PositionIterator(Int32 numRows, Int32 numCols)
        {
            // Anchored at row 1, column 1. Zero rows or columns yield nothing.
            var matrixRange = new MatrixRange(1, 1, numRows, numCols);
            return matrixRange.Cells;
        }

        /// <summary>
        /// Return an enumerator that returns a pair of positions, where the first position is from the first range and the second position is from the second range.
        /// </summary>
        public static IEnumerable<Tuple<MatrixPos, MatrixPos>> PairwiseIterator(MatrixRange range1, MatrixRange range2)
        {
            if (!range1.IsSameSize(range2)) { throw new ArgumentException("PairwiseIterator requires both ranges to be the same size"); }
            var iter1 = range1.Cells.GetEnumerator();
            var iter2 = range2.Cells.GetEnumerator();
            // This is an iterator block, so the size check above and its ArgumentException run on
            // the first MoveNext, not when PairwiseIterator is called. Both ranges have the same
            // size, so both enumerators end on the same step, in row-major order.
            while(iter1.MoveNext() && iter2.MoveNext())
            {
                yield return new Tuple<MatrixPos, MatrixPos>(iter1.Current, iter2.Current);
            }
        }

        /// <summary>
        /// Throw MatrixPosOutOfRangeException if this.Contains(pos)==false
        /// </summary>
        /// <param name="pos">Position to check</param>
        public void ThrowIfOutOfRange(MatrixPos pos)
        {
            if (!Contains(pos)) { throw new MatrixPosOutOfRangeException("MatrixPos is not contained withing Range"); }
        }

        /// <summary>
        /// Throw MatrixPosOutOfRangeException if this.Contains(range)==false
        /// </summary>
        /// <param name="range">Range to check</param>
        public void ThrowIfNotContained(MatrixRange range)
        {
            if (!Contains(range)) { throw new MatrixPosOutOfRangeException("MatrixPos is not contained withing Range"); }
        }

        /// <summary>
        /// Modify the MatrixPos passed to the next one, and return false
        /// if the end of the range is reached.
        /// </summary>
        /// <param name="pos">position to increment to next cell in range</param>
        /// <returns>false if the whole range has been iterated</returns>
        public bool IncrementCellPos(ref MatrixPos pos)
        {
            if (pos.Column < this.Column2)
            {
                pos = pos.ToRight;
                return true;
            }
            else
            {
                // Any pos at or right of Column2 wraps to Column1 of the next row. When this
                // returns false, pos has still been moved, to (Row2 + 1, Column1), one row below
                // the range.
                pos = new MatrixPos(pos.Row + 1, this.Column1);
                return pos.Row <= this.Row2;
            }
        }

        /// <summary>
        /// Generate a new MatrixRange for the column relatively numbered
        /// </summary>
        /// <param name="relativeColumnNumber">column number (from left, 1 to)</param>
        /// <returns>new range</returns>
        public MatrixRange ColumnAt(int relativeColumnNumber)
        {
            // The number is 1-based, so 1 gives Column1. It is not checked against Column2.
            var newCol = Column1 + relativeColumnNumber - 1;
            return new MatrixRange(Row1, newCol, Row2, newCol);
        }

        /// <summary>
        /// Generate a new MatrixRange for the row relatively numbered
        /// </summary>
        /// <param name="relativeRowNumber">row number (from top, 1 to)</param>
        /// <returns>new range</returns>
        public MatrixRange RowAt(int relativeRowNumber)
        {
            // The number is 1-based, so 1 gives Row1. It is not checked against Row2.
            var newRow = Row1 + relativeRowNumber - 1;
            return new MatrixRange(newRow, Column1, newRow, Column2);
        }

        /// <summary>
        /// Return all the positions in the iterator
        /// </summary>
        /// <param name="firstPos">first position</param>
        /// <param name="secondPos">second position</param>
        /// <returns>All positions between but not inclusive of the two</returns>        
        public IEnumerable<MatrixPos> PositionsBetween(MatrixPos firstPos, MatrixPos secondPos)
        {
            // The increment happens before the first yield, so firstPos is excluded. Enumeration
            // stops at the first position that is not less than secondPos, or at the end of the
            // range.
            while (IncrementCellPos(ref firstPos) && firstPos < secondPos)
            {
                yield return firstPos;
            }            
        }


        /// <summary>
        /// Return all the positions in the iterator
        /// </summary>
        /// <param name="pos">position</param>
        /// <returns>All positions before the position</returns>        
        public IEnumerable<MatrixPos> PositionsBefore(MatrixPos pos)
        {
            var check = this.Cell1;

            while (check < pos)
            {
                // The start cell is yielded before the first increment, so Cell1 itself is
                // included whenever Cell1 < pos.
                yield return check;
                
                if (!this.IncrementCellPos(ref check))
                {
                    // This throws lazily, after the cells before it have already been yielded. It
                    // fires when the range runs out before a position not less than pos is
                    // reached, for example when pos lies below the range.
                    throw new ArgumentOutOfRangeException("pos", "pos must lie within the range");
                }
            }
        }

        /// <summary>
        /// Return all the positions in the iterator
        /// </summary>
        /// <param name="pos">position</param>
        /// <returns>All positions after the position</returns>        
        public IEnumerable<MatrixPos> PositionsAfter(MatrixPos pos)
        {
            // pos is a by-value copy held by the iterator, so the caller's position is never
            // changed. pos itself is excluded, and the last value yielded is the last cell of the
            // range.
            while (IncrementCellPos(ref pos))
            {
                yield return pos;
            }
        }

        public MatrixRange TruncateRight(int column)
        {
            // Keeps Column1 through column - 1, which drops the given column and everything to its
            // right. A1:E5 with 3 gives A1:B5. When column <= Column1, the result has no columns.
            return new MatrixRange(Row1, Column1, Row2, column - 1);
        }

        public MatrixRange TruncateLeft(int column)
        {
            // Keeps column + 1 through Column2, which drops the given column and everything to its
            // left. A1:E5 with 3 gives D1:E5.
            return new MatrixRange(Row1, column + 1, Row2, Column2);
        }

        public MatrixRange TruncateAbove(int row)
        {
            // Keeps row + 1 through Row2, which drops the given row and everything above it.
            return new MatrixRange(row + 1, Column1, Row2, Column2);
        }

        public MatrixRange TruncateBelow(int row)
        {
            // Keeps Row1 through row - 1, which drops the given row and everything below it.
            return new MatrixRange(Row1, Column1, row - 1, Column2);
        }
    }
}
