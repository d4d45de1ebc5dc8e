using System;
using System.Windows;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// A cell's alignment, pattern and borders. Index is the format's place in its form's format
    /// table, or -1 for a format that is not in one.
    /// </summary>
    public interface ICellFormat : IComparable<ICellFormat>, IEquatable<ICellFormat>
    {
        int Index { get; }

        HorizontalAlignment HorizontalAlignment { get; }

        VerticalAlignment VerticalAlignment { get; }

        bool WordWrap { get; }

        bool OcrAlignment { get; }

        Color PatternBackgroundColor { get; }

        Color PatternForegroundColor { get; }

        CellPatternStyle PatternStyle { get; }

        ICellBorder LeftBorder { get; }

        ICellBorder RightBorder { get; }

        ICellBorder TopBorder { get; }

        ICellBorder BottomBorder { get; }
    }
}
