using System;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// The members of a cell format delta that were set, one flag each.
    /// </summary>
    [Flags]
    public enum CellFormatDeltaFlags
    {
        HasNone = 0,
        HasHorizontalAlignment = 1 << 0,
        HasVerticalAlignment = 1 << 1,
        HasWordWrap = 1 << 2,
        HasOcrAlignment = 1 << 3,
        HasPatternBackgroundColor = 1 << 4,
        HasPatternForegroundColor = 1 << 5,
        HasPatternStyle = 1 << 6,
        HasLeftBorder = 1 << 7,
        HasRightBorder = 1 << 8,
        HasTopBorder = 1 << 9,
        HasBottomBorder = 1 << 10,
    }
}
