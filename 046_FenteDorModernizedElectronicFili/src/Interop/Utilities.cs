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
            source.CopyTo(destination);
        }
    }
}
