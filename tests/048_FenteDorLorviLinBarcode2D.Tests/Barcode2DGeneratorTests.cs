/*
 * Checks two ways the 2D barcode generator fails. With valid arguments the call throws
 * InvalidOperationException, which the test names as the barcode SDK's licence check; a null
 * compaction type throws NullReferenceException.
 */
using System;
using FenteDor.LorviLin.Barcode2D;
using Xunit;

namespace FenteDorLorviLinBarcode2D.Tests
{
    public class Barcode2DGeneratorTests
    {
        [Fact]
        public void Produce2DBarcode_stops_at_the_barcode_SDKs_licence_check()
        {
            IBarcode2DInterface generator = new Barcode2DGenerator();
            Assert.Throws<InvalidOperationException>(() => generator.Produce2DBarcode("PDF417", "FORM1040*SSN123456789", "Text", 4, true));
        }

        [Fact]
        public void A_null_compaction_type_throws()
        {
            Assert.Throws<NullReferenceException>(() => new Barcode2DGenerator().Produce2DBarcode("PDF417", "x", null, 2, false));
        }
    }
}
