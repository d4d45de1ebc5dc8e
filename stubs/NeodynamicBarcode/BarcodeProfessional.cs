// Stand-in for the commercial Neodynamic barcode SDK's BarcodeProfessional (Neodynamic.SDK.Barcode),
// with only the members the 2D barcode part calls. The PDF417 symbol is encoded and drawn by
// ZXing.Net with the compaction and error correction level asked for; the image comes back as
// bytes of the format asked for.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ZXing;
using ZXing.PDF417;
using ZXing.PDF417.Internal;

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
            Left = left; Top = top; Right = right; Bottom = bottom;
        }

        public float Left { get; }
        public float Top { get; }
        public float Right { get; }
        public float Bottom { get; }
    }

    public class BarcodeProfessional
    {
        public static string LicenseOwner { get; set; }
        public static string LicenseKey { get; set; }

        public Symbology Symbology { get; set; }
        public string Code { get; set; }
        public Pdf417CompactionType Pdf417CompactionType { get; set; }
        public Pdf417ErrorCorrection Pdf417ErrorCorrectionLevel { get; set; } = Pdf417ErrorCorrection.Level2;
        public BarcodeUnit BarcodeUnit { get; set; }
        public Margin BarcodePadding { get; set; }
        public float QuietZoneWidth { get; set; }
        public bool Monochrome { get; set; }

        /// <summary>The symbol of Code as an image of the given format; dpi is stored in the image.</summary>
        public byte[] GetBarcodeImage(ImageFormat format, float dpi)
        {
            var options = new PDF417EncodingOptions
            {
                Compaction = Pdf417CompactionType == Pdf417CompactionType.Binary ? Compaction.BYTE
                    : Pdf417CompactionType == Pdf417CompactionType.Text ? Compaction.TEXT
                    : Pdf417CompactionType == Pdf417CompactionType.Numeric ? Compaction.NUMERIC
                    : Compaction.AUTO,
                ErrorCorrection = (PDF417ErrorCorrectionLevel)(int)Pdf417ErrorCorrectionLevel,
                Margin = (int)QuietZoneWidth,
                CharacterSet = "ISO-8859-1",
            };
            var writer = new BarcodeWriter { Format = BarcodeFormat.PDF_417, Options = options };
            using (Bitmap bitmap = writer.Write(Code))
            using (var stream = new MemoryStream())
            {
                bitmap.SetResolution(dpi, dpi);
                bitmap.Save(stream, format);
                return stream.ToArray();
            }
        }
    }
}
