/*
 * Checks Sollavo's value types: packing each kind of Variant to bytes and reading it back, parsing
 * cell and range references, conversions between kinds, and round trips through the text storage
 * proxy. PackAndRead writes a value with the packed writer visitor into a memory stream and keeps
 * the bytes so their length can be checked. It then rewinds the stream and reads the value back
 * with a variant-creating visitor.
 */
using System;
using System.IO;
using System.Linq;
using Sollavo.Core.Matrix;
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values.Proxy.Packing;
using Xunit;

namespace Sollavo.Tests
{
    public class ValueTests
    {
        private static Variant PackAndRead(Variant value, out byte[] bytes)
        {
            var stream = new MemoryStream();
            using (var writer = new StreamBinaryWriter(stream))
                ValueProxy<CalcValue>.Accept(writer, value.RawValue, new PackedWriterVisitor<CalcValue>());
            bytes = stream.ToArray();
            // Writing leaves the position at the end, so the stream is rewound before reading.
            stream.Position = 0;
            using (var reader = new StreamBinaryReader(stream))
                return reader.UnpackValue(UnusedType.UnusedValue, new VariantCreatorVisitor<CalcValue>());
        }

        /// <summary>
        /// Each entry pairs a value with the exact number of bytes its packed form takes. The
        /// entries cover numbers, text, booleans, a date, a GUID, bytes, the empty and unset
        /// values, a nested list, an enhanced value and an app-defined value.
        /// </summary>
        public static TheoryData<Variant, int> Kinds => new TheoryData<Variant, int>
        {
            { Variant.Create(42), 1 },
            { Variant.Create(0), 1 },
            { Variant.Create(-300), 3 },
            { Variant.Create(100000), 4 },
            { Variant.Create(2.5), 9 },
            { Variant.Create(0.0), 1 },
            { Variant.Create(12.34m), 17 },
            { Variant.Create("hello"), 6 },
            { Variant.Create(new string('x', 70)), 72 },
            { Variant.Create(true), 1 },
            { Variant.Create(false), 1 },
            { Variant.Create(new DateTime(2024, 1, 31, 13, 5, 0)), 9 },
            { Variant.Create(Guid.Parse("0f8fad5b-d9cb-469f-a165-70867728950e")), 17 },
            { Variant.Create(new byte[] { 10, 11, 12 }), 5 },
            { Variant.EmptyValue, 1 },
            { Variant.UnsetValue, 1 },
            { Variant.Create(new[] { Variant.Create(1), Variant.Create("a"), Variant.Create(new[] { Variant.Create(2.5) }) }), 16 },
            { Variant.CreateEnhancedValue(Variant.Create(3), Variant.Create("note")), 7 },
            { Variant.CreateAppDefinedValue(-105, Variant.Create("slice")), 12 },
        };

        [Theory]
        [MemberData(nameof(Kinds))]
        public void EachValueKindPacksAndReadsBack(Variant value, int packedLength)
        {
            var read = PackAndRead(value, out var bytes);
            Assert.Equal(packedLength, bytes.Length);
            // Both the text form and Equals must agree, so a read-back value of another kind but
            // with the same text would still fail.
            Assert.Equal(value.ToString(), read.ToString());
            Assert.True(value.Equals(read));
        }

        [Fact]
        public void CellAndRangeTextNameMatrixPositions()
        {
            Assert.True(MatrixReferenceParser.StringToRef("C7", out MatrixPos cell));
            // The row comes first: C7 is row 7, column 3.
            Assert.Equal(new MatrixPos(7, 3), cell);

            Assert.True(MatrixReferenceParser.StringToRef("A1:C3", out MatrixRange range, out var r1, out var c1, out var r2, out var c2, true));
            Assert.Equal(new MatrixRange(1, 1, 3, 3), range);
            Assert.Equal(9, range.NumberOfCells);
            // A 3 by 3 range has 9 cells, and the middle one, at index 4, is B2.
            Assert.Equal("B2", range.Cells.ElementAt(4).ToString(false, false));
            // No part of A1:C3 carries a $, so all four absolute flags are false.
            Assert.False(r1 || c1 || r2 || c2);

            Assert.True(MatrixReferenceParser.StringToRef("$B$2:C3", out range, out r1, out c1, out r2, out c2, true));
            // $B$2 fixes the start row and column, while C3 stays relative.
            Assert.True(r1 && c1 && !r2 && !c2);
            // Rows count from 1, so A0 is rejected; a range with no end is rejected too.
            Assert.False(MatrixReferenceParser.StringToRef("A0", out cell));
            Assert.False(MatrixReferenceParser.StringToRef("A1:", out range, true));
        }

        [Fact]
        public void AListObjectBecomesAListValue()
        {
            var list = Variant.CreateFromObject(new[] { Variant.Create(1).RawValue, Variant.Create("a").RawValue });
            Assert.Equal("ValueList:[Int32:1,String:a]", list.ToString());
        }

        [Fact]
        public void ADoubleBeyondTheDecimalRangeFailsToConvert()
        {
            // NaN and 1e300 have no decimal value, so the conversion reports failure instead of
            // throwing.
            Assert.False(Variant.Create(double.NaN).ConvertToDecimal(out _));
            Assert.False(Variant.Create(1e300).ConvertToDecimal(out _));
            Assert.True(Variant.Create(2.5).ConvertToDecimal(out var d) && d == 2.5m);
        }

        [Fact]
        public void ADecimalBeyondTheInt32RangeFailsToConvert()
        {
            Assert.False(Variant.Create(3000000000m).TryConvertToInt32(out _));
            // 3,000,000,000 is above Int32.MaxValue (2,147,483,647). -2.9 converts by dropping the
            // fraction toward zero, giving -2.
            Assert.True(Variant.Create(-2.9m).TryConvertToInt32(out var i) && i == -2);
        }

        [Fact]
        public void AByteArrayConvertsToItsContents()
        {
            Assert.True(Variant.Create(new byte[] { 1, 2, 3 }).ConvertToString(out var text));
            Assert.Equal("AQID", text);
        }

        [Fact]
        public void AUtcTimeReadsBackFromTextStorageAsUtc()
        {
            var proxy = new Sollavo.Core.Values.Proxy.Implementation.String.StringValueProxy();
            var utc = new DateTime(2024, 1, 31, 13, 5, 0, DateTimeKind.Utc);
            var gotError = false;
            var read = proxy.ConvertToDateTime(proxy.CreateValue(utc), ref gotError);
            Assert.False(gotError);
            // The UTC kind survives the text form, so the time is not shifted to local time.
            Assert.Equal(DateTimeKind.Utc, read.Kind);
            Assert.Equal(utc, read);
        }

        [Fact]
        public void EnhancedAndAppDefinedValuesReadBackFromTextStorage()
        {
            var proxy = new Sollavo.Core.Values.Proxy.Implementation.String.StringValueProxy();
            var gotError = false;
            var enhanced = proxy.ConvertToEnhancedValue(proxy.CreateValue(EnhancedValue.Create(proxy.CreateValue(3), proxy.CreateValue("a|b"))), ref gotError);
            var appDefined = proxy.ConvertToAppDefinedValue(proxy.CreateValue(AppDefinedValue.Create(-105, proxy.CreateValue("x|y"))), ref gotError);
            Assert.False(gotError);
            // The parts come back as their stored text, "I3" and "Sa|b", with the pipe inside the
            // string kept intact.
            Assert.Equal(new[] { "I3", "Sa|b" }, new[] { enhanced.Value, enhanced.ExtraData });
            Assert.Equal(-105, appDefined.AppTypeNum);
            Assert.Equal("Sx|y", appDefined.Value);
        }
    }
}
