/*
 * Writes a fixed-width string field and a boolean through the interop binary writer, then reads
 * both back from the same memory stream. The test checks that an over-long text is cut to the
 * field width and that the next field still lines up.
 */
using System.IO;
using FenteDor.Core.DelphiInterop;
using Xunit;

namespace FenteDor.Core.Tests
{
    public class DelphiBinaryWriterTests
    {
        [Theory]
        // a text longer than its field, or than a short string's 255 characters, is cut to fit
        [InlineData(6, 3)]
        [InlineData(300, 255)]
        public void ATooLongTextIsCutToItsFieldAndTheNextFieldStillReads(int textLength, int fieldLength)
        {
            var stream = new MemoryStream();
            var writer = new DelphiBinaryWriter(stream);
            writer.WriteStringBuffer(new string('A', textLength), fieldLength);
            writer.Write(true);
            writer.Flush();

            // The writer leaves the position at the end, so the stream is rewound first. The last
            // assertion shows the reader used up every byte that was written, with nothing left
            // over after the boolean.
            stream.Position = 0;
            var reader = new DelphiBinaryReader(stream);
            Assert.Equal(new string('A', fieldLength), reader.ReadStringBuffer(fieldLength));
            Assert.True(reader.ReadBoolean());
            Assert.Equal(stream.Length, stream.Position);
        }
    }
}
