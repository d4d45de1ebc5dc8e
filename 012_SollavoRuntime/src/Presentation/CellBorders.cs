/*
 * Supplies border objects. For the listed styles with an Argb of 0xFF000000 it returns shared
 * preset instances, and for any other colour it asks RawCreate for a border.
 */
namespace Sollavo.Runtime.Presentation;

using System;

public static class CellBorders
{
    public static ICellBorder Create(CellBorderStyle style, Color color)
    {
        // Only this Argb value uses the presets. A style outside the listed ones throws here, yet
        // is passed to RawCreate unchecked for any other colour.
        if (color.Argb == 0xFF000000u)
        {
            switch (style)
            {
                case CellBorderStyle.None:
                    return None;
                case CellBorderStyle.ThinSolid:
                    return ThinSolidBlack;
                case CellBorderStyle.MediumSolid:
                    return MediumSolidBlack;
                case CellBorderStyle.ThickSolid:
                    return ThickSolidBlack;
                case CellBorderStyle.Double:
                    return DoubleBlack;
                case CellBorderStyle.Hair:
                    return HairBlack;
                case CellBorderStyle.ThinDash:
                    return ThinDashBlack;
                case CellBorderStyle.MediumDash:
                    return MediumDashBlack;
                case CellBorderStyle.ThinDot:
                    return ThinDotBlack;
                default:
                    throw new ArgumentOutOfRangeException("style");
            }
        }

        // Any colour other than the one above goes to RawCreate on every call.
        return CellBorder.RawCreate(style, color);
    }

    /// <summary>
    /// Static fields initialise in text order, so None must stay above Default, which copies it; if
    /// moved below, Default would read null.
    /// </summary>
    public static readonly ICellBorder None =
        CellBorder.RawCreate(CellBorderStyle.None, Color.Black);

    public static readonly ICellBorder Default = None;

    public static readonly ICellBorder ThinSolidBlack =
        CellBorder.RawCreate(CellBorderStyle.ThinSolid, Color.Black);

    public static readonly ICellBorder MediumSolidBlack =
        CellBorder.RawCreate(CellBorderStyle.MediumSolid, Color.Black);

    public static readonly ICellBorder ThickSolidBlack =
        CellBorder.RawCreate(CellBorderStyle.ThickSolid, Color.Black);

    public static readonly ICellBorder DoubleBlack =
        CellBorder.RawCreate(CellBorderStyle.Double, Color.Black);

    public static readonly ICellBorder HairBlack =
        CellBorder.RawCreate(CellBorderStyle.Hair, Color.Black);

    public static readonly ICellBorder ThinDashBlack =
        CellBorder.RawCreate(CellBorderStyle.ThinDash, Color.Black);

    public static readonly ICellBorder MediumDashBlack =
        CellBorder.RawCreate(CellBorderStyle.MediumDash, Color.Black);

    public static readonly ICellBorder ThinDotBlack =
        CellBorder.RawCreate(CellBorderStyle.ThinDot, Color.Black);

    /// <summary>
    /// DefaultColor and DefaultStyle match the colour and style used to build None.
    /// </summary>
    public static readonly Color DefaultColor = Color.Black;

    public static readonly CellBorderStyle DefaultStyle = CellBorderStyle.None;
}
