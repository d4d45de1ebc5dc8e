using System.IO;

namespace Sollavo.Utilities.Common
{
    [System.Obsolete( "Use the .NET stream copy", true )]
    public static class CommonUtilities
    {
        /// <summary>
        /// Copies in 4096-byte chunks until count bytes are written or the source reports end of
        /// data. A count of zero means no limit. The result can be below count if the source ends
        /// first.
        /// </summary>
        private static int InternalCopy( Stream source, Stream destination, int count )
        {
            byte[] buffer = new byte[4096];
            int totalBytesRead = 0;

            while( totalBytesRead < count || count == 0 )
            {
                int bytesToRead;

                if( count == 0 )
                    bytesToRead = buffer.Length;
                else
                {
                    int bytes = count - totalBytesRead;

                    // Caps each request so no more than count bytes are read in total. For
                    // example, a count of 10000 reads 4096, then 4096, then 1808.
                    bytesToRead = ( bytes > buffer.Length ) ? buffer.Length : bytes;
                }

                int bytesRead = source.Read( buffer, 0, bytesToRead );

                // A zero read means the source has ended. When count is zero, this is the only way
                // out of the loop.
                if( bytesRead <= 0 )
                    break;

                destination.Write( buffer, 0, bytesRead );
                totalBytesRead += bytesRead;
            }
            return totalBytesRead;
        }

        /// <summary>
        /// Copy to a stream, and return the number of bytes that were copied over.
        /// </summary>
        public static int CopyTo( Stream source, Stream destination )
        {
            if( source == null )
                throw new System.ArgumentNullException( "source" );
            if( destination == null )
                throw new System.ArgumentNullException( "destination" );

            return InternalCopy( source, destination, 0 );
        }

        /// <summary>
        /// Copy to a stream, and return the number of bytes that were copied over.
        /// Copies at most the number of bytes specified by count; a count of zero
        /// copies until the end of the source.
        /// </summary>
        public static int CopyTo( Stream source, Stream destination, int count )
        {
            if( source == null )
                throw new System.ArgumentNullException( "source" );
            if( destination == null )
                throw new System.ArgumentNullException( "destination" );
            if( count < 0 )
                throw new System.ArgumentException( string.Empty, "count" );

            return InternalCopy( source, destination, count );
        }
    }
}
