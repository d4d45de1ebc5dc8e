using System;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// One border of a cell: its style, its colour and the thickness the style gives.
    /// </summary>
    public interface ICellBorder : IComparable<ICellBorder>, IEquatable<ICellBorder>
    {
        Color Color { get; }

        CellBorderStyle Style { get; }

        int Size { get; }
    }
}
