namespace System.IO
{
    public static class StreamExtensions
    {
        public static void CopyFrom( this Stream destination, Stream source, int bufferSize )
        {
            if (destination is null) throw new ArgumentNullException("destination");
            if (source is null) throw new ArgumentNullException("source");
            if (!source.CanRead) throw new ArgumentException("source can not be read", "source");
            if (!destination.CanWrite) throw new ArgumentException("destination can not be written to", "destination");

            // bufferSize must be positive; zero makes every read return 0 and nothing is copied,
            // and a negative size throws.
            var buffer = new byte[bufferSize];

            int read;
            // Only the bytes actually read are written, since a read may return fewer than
            // bufferSize.
            while ((read = source.Read( buffer, 0, bufferSize )) > 0)
            {
                destination.Write( buffer, 0, read );
            }
        }

        public static void CopyFrom( this Stream destination, Stream source )
        {
            destination.CopyFrom( source, 4096 );
        }

        public static byte[] GetBytes( this Stream source, long count )
        {
            // https://msdn.microsoft.com/en-us/library/zkch7dhd.aspx
            var retVal = new byte[count];
            // Reading always starts from the beginning, so the stream must be seekable and its
            // position is moved.
            source.Position = 0;
            // Read is repeated until count bytes are read or the stream ends; if it ends early the
            // rest of the array stays zero.
            int offset = 0;
            int read;
            while (offset < (int)count && (read = source.Read( retVal, offset, (int)count - offset )) > 0)
            {
                offset += read;
            }
            return retVal;
        }

        public static byte[] GetBytes( this Stream source )
        {
            return source.GetBytes( source.Length );
        }

        /// <summary>
        /// Everything the writer has written, flushed first, from the start of its stream.
        /// </summary>
        public static byte[] GetBytes( this BinaryWriter writer )
        {
            writer.Flush();
            return writer.BaseStream.GetBytes();
        }
    }
}
