// Stand-in for the commercial Neodynamic barcode SDK's BarcodeProfessional (Neodynamic.SDK.Barcode),
// with only the members the 2D barcode part (and 012's barcode presentation) call. Its licence check stays in force: no licence
// can be verified here, so it draws nothing and refuses.
using System;
using System.Drawing.Imaging;

namespace Neodynamic.SDK.Barcode
{
    public enum Symbology { PDF417 }

    public enum Pdf417CompactionType { Auto, Binary, Text, Numeric }

    public enum Pdf417ErrorCorrection { Level0, Level1, Level2, Level3, Level4, Level5, Level6, Level7, Level8 }

    public enum BarcodeUnit { Inch }

    public class Margin
    {
        public Margin(float left, float top, float right, float bottom)
        {
        }
    }

    public class BarcodeProfessional
    {
        public static string LicenseOwner { get; set; }
        public static string LicenseKey { get; set; }

        public Symbology Symbology { get; set; }
        public string Code { get; set; }
        public Pdf417CompactionType Pdf417CompactionType { get; set; }
        public Pdf417ErrorCorrection Pdf417ErrorCorrectionLevel { get; set; }
        public BarcodeUnit BarcodeUnit { get; set; }
        public Margin BarcodePadding { get; set; }
        public float QuietZoneWidth { get; set; }
        public bool Monochrome { get; set; }
        // Whether the code is printed as text under the bars (read by 012's presentation records).
        public bool DisplayCode { get; set; }

        /// <summary>The symbol of Code as an image. The SDK draws only under a licence it verifies;
        /// this stand-in can verify no licence (the code sets placeholders), so it always refuses.</summary>
        public byte[] GetBarcodeImage(ImageFormat format, float dpi)
        {
            throw new InvalidOperationException("The barcode SDK's licence (" + LicenseOwner + ") can't be verified: no barcode is drawn.");
        }
    }
}
