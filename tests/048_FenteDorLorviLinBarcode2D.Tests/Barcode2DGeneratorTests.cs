using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using FenteDor.LorviLin.Barcode2D;
using Xunit;
using ZXing;

namespace FenteDorLorviLinBarcode2D.Tests
{
    public class Barcode2DGeneratorTests
    {
        static Result Read(byte[] image)
        {
            using (var bitmap = new Bitmap(new MemoryStream(image)))
            {
                var reader = new BarcodeReader { Options = { PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.PDF_417 }, TryHarder = true } };
                return reader.Decode(bitmap);
            }
        }

        [Fact]
        public void Produce2DBarcode_gives_a_bitmap_of_a_PDF417_symbol_holding_the_data()
        {
            IBarcode2DInterface generator = new Barcode2DGenerator();
            byte[] image = generator.Produce2DBarcode("PDF417", "FORM1040*SSN123456789", "Text", 4, true);

            Assert.Equal("BM", "" + (char)image[0] + (char)image[1]);
            Result result = Read(image);
            Assert.Equal(BarcodeFormat.PDF_417, result.BarcodeFormat);
            Assert.Equal("FORM1040*SSN123456789", result.Text);
            Assert.Equal("4", result.ResultMetadata[ResultMetadataType.ERROR_CORRECTION_LEVEL].ToString());
        }

        [Theory]
        [InlineData("PDF417", 9, "3")]   // outside 0..8: Level3
        [InlineData("pdf417", 7, "7")]   // symbology in any casing maps the level
        [InlineData("QR", 7, "0")]       // other symbology: Level0, still a PDF417 symbol
        public void Error_correction_level(string symbology, int level, string expected)
        {
            byte[] image = new Barcode2DGenerator().Produce2DBarcode(symbology, "12345", "Numeric", level, true);

            Assert.Equal(expected, Read(image).ResultMetadata[ResultMetadataType.ERROR_CORRECTION_LEVEL].ToString());
        }

        [Fact]
        public void Text_is_trimmed_unless_the_final_terminator_is_kept_and_empty_text_gives_the_sample()
        {
            var generator = new Barcode2DGenerator();

            Assert.Equal("A*B", Read(generator.Produce2DBarcode("PDF417", " A*B\r\n", "Binary", 2, false)).Text);
            Assert.Equal(" A*B\r\n", Read(generator.Produce2DBarcode("PDF417", " A*B\r\n", "Binary", 2, true)).Text);
            Assert.Equal("test data for 2D barcode", Read(generator.Produce2DBarcode("PDF417", "", "unknown", 2, false)).Text);
        }

        [Fact]
        public void A_null_compaction_type_throws()
        {
            Assert.Throws<NullReferenceException>(() => new Barcode2DGenerator().Produce2DBarcode("PDF417", "x", null, 2, false));
        }
    }
}
