using System.Runtime.InteropServices;

namespace FenteDor.LorviLin.Barcode2D
{
    /// <summary>
    /// What the desktop program calls through COM to get a 2D barcode image for a form.
    /// </summary>
    [ComVisible(true)]
    public interface IBarcode2DInterface
    {
        byte[] Produce2DBarcode(string symbology, string data, string compactionType, int errorCorrectLevel, bool includeFinalItemTerminator);
    }
}
