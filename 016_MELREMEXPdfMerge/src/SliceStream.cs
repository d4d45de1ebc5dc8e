using System;
using System.IO;

namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// A window [Begin, End) over another stream, seen as a stream of its own that starts at 0.
    /// Writing past the end moves the end; WasChanged tells whether anything was written.
    /// </summary>
    public class SliceStream : Stream
    {
        private Stream baseStream;
        private long begin;
        private long end;
        private long position;

        public SliceStream(Stream BaseStream, long Begin, long End)
        {
            baseStream = BaseStream;
            begin = Begin;
            // An End below Begin gives an empty slice, never a negative Length.
            end = Math.Max(Begin, End);
        }

        /// <summary>
        /// True once data was written through this slice.
        /// </summary>
        public bool WasChanged { get; private set; }

        public override bool CanRead { get { return baseStream.CanRead; } }
        /// <summary>
        /// Seeking only moves this slice's own counter, so it is always allowed whatever the base
        /// stream supports.
        /// </summary>
        public override bool CanSeek { get { return true; } }
        public override bool CanWrite { get { return baseStream.CanWrite; } }
        public override long Length { get { return end - begin; } }

        public override long Position
        {
            get { return position; }
            // Position is not clamped; past Length, Read returns 0 and Write extends the slice.
            set { position = value; }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            // For example, with Length 10 and Position 8, a request for 5 reads 2.
            int toRead = (int)Math.Max(0, Math.Min(count, Length - position));
            if (toRead == 0)
                return 0;
            // The base stream's position is not kept between calls, so each Read and Write sets it
            // again.
            baseStream.Position = begin + position;
            int read = baseStream.Read(buffer, offset, toRead);
            position += read;
            return read;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            baseStream.Position = begin + position;
            baseStream.Write(buffer, offset, count);
            position += count;
            // The end only ever grows here; writing inside the slice leaves Length as it is.
            end = Math.Max(end, begin + position);
            WasChanged = true;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            if (origin == SeekOrigin.Begin) position = offset;
            else if (origin == SeekOrigin.Current) position += offset;
            else position = Length + offset;
            return position;
        }

        public override void SetLength(long value)
        {
            // Only the slice's end moves; the base stream itself is not resized.
            end = begin + value;
            WasChanged = true;
        }

        public override void Flush()
        {
            baseStream.Flush();
        }
    }
}
