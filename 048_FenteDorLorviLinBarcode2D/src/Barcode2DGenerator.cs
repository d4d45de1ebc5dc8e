/*
 * Turns a text payload into a PDF417 barcode image, returned as BMP bytes, using the Neodynamic
 * barcode library. The single method maps string and integer options onto the library's compaction
 * and error-correction enums. It then configures a BarcodeProfessional instance with no padding or
 * quiet zone, renders it at 96 dpi and copies the bytes out.
 */
using Neodynamic.SDK.Barcode;
using System;
using System.Drawing.Imaging;
using System.IO;

namespace FenteDor.LorviLin.Barcode2D
{
    public class Barcode2DGenerator : IBarcode2DInterface
    {
        public byte[] Produce2DBarcode(string symbology, string data, string compactionType, int errorCorrectLevel, bool includeFinalItemTerminator)
        {
            // Null or empty input is replaced with fixed sample text, so the encoder is never
            // given an empty code.
            if (String.IsNullOrEmpty(data))
            {
                data = "test data for 2D barcode";
            }
            Pdf417CompactionType compaction = Pdf417CompactionType.Auto;
            // Any value other than Auto is matched in upper case, so "numeric" selects Numeric,
            // and unrecognised names fall back to Auto.
            if (!compactionType.Equals("Auto", StringComparison.OrdinalIgnoreCase))
            { 
                switch (compactionType.ToUpper())
                {
                    case "BINARY":
                        compaction = Pdf417CompactionType.Binary;
                        break;
                    case "TEXT":
                        compaction = Pdf417CompactionType.Text;
                        break;
                    case "NUMERIC":
                        compaction = Pdf417CompactionType.Numeric;
                        break;
                    default:
                        compaction = Pdf417CompactionType.Auto;
                        break;
                }
            }
            // Level0 stays in force unless symbology names PDF417; the symbol rendered below is
            // PDF417 either way.
            Pdf417ErrorCorrection eccLevel = Pdf417ErrorCorrection.Level0;
            if (symbology.Equals("PDF417", StringComparison.OrdinalIgnoreCase))
            {
                switch (errorCorrectLevel)
                {
                    case 0:
                        eccLevel = Pdf417ErrorCorrection.Level0;
                        break;
                    case 1:
                        eccLevel = Pdf417ErrorCorrection.Level1;
                        break;
                    case 2:
                        eccLevel = Pdf417ErrorCorrection.Level2;
                        break;
                    case 3:
                        eccLevel = Pdf417ErrorCorrection.Level3;
                        break;
                    case 4:
                        eccLevel = Pdf417ErrorCorrection.Level4;
                        break;
                    case 5:
                        eccLevel = Pdf417ErrorCorrection.Level5;
                        break;
                    case 6:
                        eccLevel = Pdf417ErrorCorrection.Level6;
                        break;
                    case 7:
                        eccLevel = Pdf417ErrorCorrection.Level7;
                        break;
                    case 8:
                        eccLevel = Pdf417ErrorCorrection.Level8;
                        break;
                    // Values outside 0 to 8, such as 9 or -1, get Level3.
                    default:
                        eccLevel = Pdf417ErrorCorrection.Level3;
                        break;
                }
            }
            // The static license properties are assigned before the instance is constructed.
            BarcodeProfessional.LicenseOwner = "LICENSE_OWNER_PLACEHOLDER";
            BarcodeProfessional.LicenseKey = "LICENSE_KEY_PLACEHOLDER";
            BarcodeProfessional pdf417 = new BarcodeProfessional
            {
                Symbology = Symbology.PDF417,
                Code = data,
                Pdf417CompactionType = compaction,
                Pdf417ErrorCorrectionLevel = eccLevel,
                BarcodeUnit = BarcodeUnit.Inch,
                BarcodePadding = new Margin(0, 0, 0, 0),
                QuietZoneWidth = 0,
                Monochrome = true
            };
            // Without the terminator, leading and trailing whitespace is trimmed from the code
            // before rendering, so "abc\n" is encoded as "abc".
            if (!includeFinalItemTerminator)
            {
                pdf417.Code = pdf417.Code.Trim();
            }

            byte[] pdf417Image = pdf417.GetBarcodeImage(ImageFormat.Bmp, 96f);
            // A null image from the library is passed straight back to the caller.
            if (pdf417Image == null)
            {
                return null;
            }
            else
            {
                // The image bytes are read through a MemoryStream into a new array of the same
                // length, which is what the caller receives.
                MemoryStream st = new MemoryStream(pdf417Image);
                byte[] results = new byte[st.Length];
                st.Read(results, 0, (int)st.Length);
                return results;
            }
        }
    }
}
