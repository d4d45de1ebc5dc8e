/*
 * Exposes a native key-setting function from sectools.dll to managed callers.
 */
using System.Runtime.InteropServices;

namespace LorviLin.Interview
{
    class EncryptionImport
    {


        /// <summary>
        /// The library is loaded on first call, not at startup.
        /// </summary>
        [DllImport("sectools.dll")]
        public static extern int N_SETKEY( string Key , int KeyAttributes) ;
    }
}
