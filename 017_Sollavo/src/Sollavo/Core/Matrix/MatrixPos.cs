using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Sollavo.Core.Matrix
{
  /// <summary>
  /// A Matrix position. Coordinates are 1 based (to play nice with standard A1 references in apps).
  /// The default constructor makes the invalid cell row = 0, column = 0.
  /// </summary>
  [DataContract]
  [SollavoImmutable]
  public struct MatrixPos : IComparable<MatrixPos>, IEquatable<MatrixPos>, IComparable
  {
    /// <summary>
    /// These limits are not applied by the constructors, Offset or the arithmetic operators; any
    /// int, including zero and negatives, can be stored.
    /// </summary>
    public const int MaxRow = 65536;
    public const int MaxCol = 65536;

    [DataMember(Order = 1, Name = "Row")]
    private readonly int _row;

    [DataMember(Order = 2, Name = "Col")]
    private readonly int _column;

    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int",
      Justification = "We need to be able to set an int value")]
    public int Row { get { return _row; } }

    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int",
      Justification = "We need to be able to set an int value")]
    public int Column { get { return _column; } }

    public MatrixPos(string reference)
    {
      // Parse throws ArgumentException when the text cannot be read as a reference.
      this = Parse(reference);
    }

    public static MatrixPos Create(int row, int column)
    {
      return new MatrixPos(row, column);
    }

    public MatrixPos(int row, int column)
    {
      _row = row;
      _column = column;
    }

    public static explicit operator MatrixPos(string refString)
    {
      return Parse(refString);
    }

    /// <summary>
    /// Returns a string representation of the object.
    /// </summary>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    public override String ToString()
    {
      // A row or column below 1 prints as InvalidPos(row,col) instead of a reference. The two-flag
      // overload below has no such check.
      if (_row < 1 || _column < 1)
        return "InvalidPos({0},{1})".FormatWith(_row, _column);

      return MatrixReferenceParser.A1Reference(true, _row, true, _column);
    }

    public String ToString(bool rowAbs, bool colAbs)
    {
      return MatrixReferenceParser.A1Reference(rowAbs, _row, colAbs, _column);
    }

    /// <summary>
    /// Neighbours are not clamped, so ToLeft of column 1 gives column 0, which is Invalid.
    /// </summary>
    public MatrixPos ToLeft
    {
      get
      {
        return new MatrixPos(_row, _column - 1);
      }
    }

    public MatrixPos Above
    {
      get
      {
        return new MatrixPos(_row - 1, _column);
      }
    }

    public MatrixPos ToRight
    {
      get
      {
        return new MatrixPos(_row, _column + 1);
      }
    }

    /// <summary>
    /// Each coordinate below 1 is raised to 1 separately: (0,5) becomes (1,5) and (-2,0) becomes
    /// (1,1).
    /// </summary>
    public MatrixPos ToValid
    {
      get
      {
        if (Invalid)
          return new MatrixPos(_row < 1 ? 1 : _row, _column < 1 ? 1 : _column);
        return this;
      }
    }

    /// <summary>
    /// Create a range by making this position the upper left. If you provide an arguement of 1,1 
    /// (which is the same as calling the argument-free version AsRange ) you will have crated
    /// a range that contains this cell only. The range is inclusive.
    /// If we had a position at 3,3 and then said AsRange(4, 5)
    /// it would produce a range like 
    ///     X   X   X   X   X
    ///     X   X   X   X   X
    ///     X   X   X   X   X
    ///     X   X   X   X   X
    /// where X is a cell. So we are starting at 3, 3 and ending at 6 rows, and seven columns.
    /// </summary>
    /// <param name="numRows"></param>
    /// <param name="numCols"></param>
    /// <returns></returns>
    public MatrixRange AsRange(int numRows, int numCols)
    {
      // The size is turned into the inclusive lower-right corner: from (3,3), AsRange(4,5) ends at
      // (6,7).
      return new MatrixRange(this, Offset(numRows - 1, numCols - 1));
    }

    /// <summary>
    /// Create a one cell range starting and ending at this position.
    /// </summary>
    public MatrixRange AsRange()
    {
      return new MatrixRange(this, this);
    }

    public MatrixPos Below
    {
      get
      {
        return new MatrixPos(_row + 1, _column);
      }
    }

    public MatrixPos BelowRight
    {
      get
      {
        return new MatrixPos(_row + 1, _column + 1);
      }
    }

    public MatrixPos AboveLeft
    {
      get
      {
        return new MatrixPos(_row - 1, _column - 1);
      }
    }

    public MatrixPos AboveRight
    {
      get
      {
        return new MatrixPos(_row - 1, _column + 1);
      }
    }

    public MatrixPos BelowLeft
    {
      get
      {
        return new MatrixPos(_row + 1, _column - 1);
      }
    }

    /// <summary>
    /// Whether range holds this position, edges included.
    /// </summary>
    public bool IsInRange(MatrixRange range)
    {
      return range.Contains(this);
    }

    public Boolean Invalid
    {
      get
      {
        return _row < 1 || _column < 1;
      }
    }

    /// <summary>
    /// Plain unchecked addition, so results can be zero, negative or wrapped.
    /// </summary>
    public MatrixPos Offset(int rowOffset, int colOffset)
    {
      return new MatrixPos(_row + rowOffset, _column + colOffset);
    }

    /// <summary>
    /// Acts like this is an origin (e.g. A1) and returns a position offset to that origin. This is
    /// useful for calculating the location of cells in a sub-region of a grid. 
    /// The origin is always 1,1 in this approach.
    /// </summary>
    /// <param name="newOrigin">The position to set as the logical origin for a calculation. After setting this
    /// origin the position of this object will be returned using an origin of 1,1.</param>
    /// <returns></returns>
    public MatrixPos MapRelativeTo(MatrixPos newOrigin)
    {
      // With origin (3,2), position (5,4) maps to (3,3); the origin itself maps to (1,1).
      return new MatrixPos(_row - newOrigin._row + 1, _column - newOrigin._column + 1);
    }

    /// <summary>
    /// Acts like we have a position (0,0) and calculates what row and column would produce a 
    /// position at this. Useful if origin is not at 1,1.
    /// </summary>
    /// <param name="positionForA1"> </param>
    /// <returns></returns>
    public MatrixPos MapOriginTo(MatrixPos positionForA1)
    {
      // This reverses MapRelativeTo: (3,3) with (3,2) as A1 gives (5,4).
      return new MatrixPos(_row + positionForA1._row - 1, _column + positionForA1._column - 1);
    }

    public static MatrixPos InvalidCell
    {
      get
      {
        // Same value as default(MatrixPos).
        return new MatrixPos(0, 0);
      }
    }

    /// <summary>
    /// Row-major order: row decides first, then column, so (1,5) sorts before (2,1).
    /// </summary>
    public int CompareTo(MatrixPos other)
    {
      int retVal = _row.CompareTo(other._row);

      if (retVal != 0)
        return retVal;

      return _column.CompareTo(other._column);
    }

    /// <summary>
    /// Any other type, including null, throws rather than returning an order.
    /// </summary>
    int IComparable.CompareTo(object obj)
    {
      if (obj is MatrixPos)
        return CompareTo((MatrixPos)obj);
      throw new InvalidOperationException("Cannot compare MatrixPos to this type");
    }

    /// <summary>
    /// Gives the same row-major order as CompareTo; &gt; mirrors it.
    /// </summary>
    public static bool operator <(MatrixPos a, MatrixPos b)
    {
      return a._row < b._row || a._column < b._column && a._row == b._row;
    }

    public static MatrixPos operator -(MatrixPos a, MatrixPos b)
    {
      return new MatrixPos(a._row - b._row, a._column - b._column);
    }

    public static MatrixPos operator +(MatrixPos a, MatrixPos b)
    {
      return new MatrixPos(a._row + b._row, a._column + b._column);
    }

    public static bool operator >(MatrixPos a, MatrixPos b)
    {
      return a._row > b._row || a._column > b._column && a._row == b._row;
    }

    public static bool operator ==(MatrixPos a, MatrixPos b)
    {
      return a._row == b._row && a._column == b._column;
    }

    public static bool operator !=(MatrixPos a, MatrixPos b)
    {
      return a._column != b._column || a._row != b._row;
    }

    public override bool Equals(Object obj)
    {
      return obj is MatrixPos && this == (MatrixPos)obj;
    }

    public override int GetHashCode()
    {
      // Equal positions hash alike, and swapped coordinates such as (2,5) and (5,2) also share a
      // hash.
      return _row.GetHashCode() ^ _column.GetHashCode();
    }

    public UInt64 Id
    {
      get
      {
        // Casting through UInt32 keeps the bits of negative values, so distinct positions get
        // distinct ids. Row 2, column 3 gives (2 << 32) | 3 = 8589934595. Id order matches
        // CompareTo only for non-negative coordinates.
        UInt64 row = (UInt32)Row;
        UInt64 col = (UInt32)Column;
        // 64 bit id with column in low 32 bits
        return (row << 32) | col;
      }
    }

    public static MatrixPos From(int row, int col)
    {
      return new MatrixPos(row, col);
    }

    public static MatrixPos Parse(String from)
    {
      MatrixPos retVal;
      if (!MatrixReferenceParser.StringToRef(from, out retVal))
        throw new ArgumentException("Unable to parse MatrixPos");
      return retVal;
    }

    /// <summary>
    /// Returns false instead of throwing on unreadable text.
    /// </summary>
    public static bool TryParse(String from, out MatrixPos pos)
    {
      return MatrixReferenceParser.StringToRef(from, out pos);
    }

    public MatrixPos WithRow(int row)
    {
      return new MatrixPos(row, Column);
    }

    public MatrixPos WithColumn(int column)
    {
      return new MatrixPos(Row, column);
    }

    public bool Equals(MatrixPos other)
    {
      return this == other;
    }
  }
}
