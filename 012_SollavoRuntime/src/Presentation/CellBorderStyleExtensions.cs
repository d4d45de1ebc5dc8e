/*
 * Maps each border style to a thickness in whole units: 0 for None, 1 for the thin, hair, dash and
 * dot styles, 2 for the medium styles and 3 for thick and double.
 */
using System;

namespace Sollavo.Runtime.Presentation
{
    public static class CellBorderStyleExtensions
    {
        public static int Size(this CellBorderStyle style)
        {
            switch (style)
            {
                case CellBorderStyle.None:
                    return 0;
                case CellBorderStyle.ThinSolid:
                case CellBorderStyle.Hair:
                case CellBorderStyle.ThinDash:
                case CellBorderStyle.ThinDot:
                    return 1;
                case CellBorderStyle.MediumSolid:
                case CellBorderStyle.MediumDash:
                    return 2;
                case CellBorderStyle.ThickSolid:
                case CellBorderStyle.Double:
                    return 3;
                default:
                    // Any style outside these nine cases throws, so a new style needs a case here
                    // before anything asks for its size.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
