/*
 * Checks that CarryForwardData keeps every byte of its source when each Read returns fewer bytes
 * than asked: ChunkedStream caps reads at four bytes, so reading just once would keep only part of
 * the 32-byte text.
 */
using System.IO;
using Xunit;

namespace FenteDor.Taxes.Tests
{
    public class CarryForwardDataTests
    {
        /// <summary>A stream handing out at most four bytes a read, as a network stream may.</summary>
        class ChunkedStream : MemoryStream
        {
            public ChunkedStream(byte[] data) : base(data) { }
            public override int Read(byte[] buffer, int offset, int count) { return base.Read(buffer, offset, System.Math.Min(count, 4)); }
        }

        [Fact]
        public void DataIsReadWholeFromAStreamThatGivesItInChunks()
        {
            byte[] data = System.Text.Encoding.ASCII.GetBytes("prior-year carry-forward amounts");

            var carryForward = new CarryForwardData(Package.Individual, new ChunkedStream(data));

            Assert.Equal(data, carryForward.Data);
        }
    }
}
