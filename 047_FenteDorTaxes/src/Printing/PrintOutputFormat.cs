/*
 * Serializable print output formats; Pdf, listed first, is the default zero value.
 */
using System;

namespace FenteDor.Taxes.Printing
{
    [Serializable]
    public enum PrintOutputFormat
    {
        Pdf,
        Pcl,
        Gdi
    }
}
