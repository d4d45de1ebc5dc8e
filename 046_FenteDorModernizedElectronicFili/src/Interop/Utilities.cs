using System.IO;

namespace FenteDor.Interop.Core
{
    public static class Utilities
    {
        /// <summary>
        /// Copies what is left of source, from its current position to its end, into destination.
        /// </summary>
        public static void Copy(Stream source, Stream destination)
        {
            byte[] buffer = new byte[10000];
            int read;
            while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                destination.Write(buffer, 0, read);
            }
        }
    }
}
