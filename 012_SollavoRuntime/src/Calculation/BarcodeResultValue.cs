using Neodynamic.SDK.Barcode;

namespace Sollavo.Runtime.Calculation
{
    /// <summary>
    /// The result of the BARCODE function (id 393), as a barcode element reads it. BARCODE answers
    /// not-implemented and nothing builds a barcode element yet, so no value is read as one.
    /// </summary>
    public class BarcodeResultValue
    {
        public string Code { get; }
        public string SheetName { get; }
        public bool DisplayCode { get; }
        public double Orientation { get; }
        public bool AutoGrow { get; }
        public Symbology Format { get; }

        public static BarcodeResultValue FromRawValue(RawValue rawValue)
        {
            return null;
        }
    }
}
