/*
 * Bridges native callers to the inherited Cipher routines: each ICipher method copies bytes out of
 * unmanaged memory, runs the matching managed method, then writes the result either through the
 * caller's allocator and stream handles (Encrypt, Decrypt) or back over the same buffer (Scramble,
 * Unscramble).
 */
using System;
using System.Runtime.InteropServices;
using FenteDor.Core;
using FenteDor.Core.DelphiInterop;

namespace FenteDor.Core.LorviLin
{
    internal class CipherInterop : Cipher, ICipher
    {
        #region ICipher

        /// <summary>
        /// The output length can differ from plainTextSize, so the result goes to the caller's
        /// stream rather than back into the plainText buffer.
        /// </summary>
        void ICipher.Encrypt(string passPhrase, IntPtr plainText, int plainTextSize, IntPtr streamAllocator, IntPtr stream)
        {
            byte[] plainTextBytes = DelphiInteropUtils.GetManagedBytes(plainText, plainTextSize);
            byte[] cipherBytes = Encrypt(passPhrase, plainTextBytes);
            DelphiInteropUtils.SaveToNativeStream(cipherBytes, streamAllocator, stream);
        }

        void ICipher.Decrypt(string passPhrase, IntPtr cipherText, int cipherTextSize, IntPtr streamAllocator, IntPtr stream)
        {
            byte[] cipherTextBytes = DelphiInteropUtils.GetManagedBytes(cipherText, cipherTextSize);
            byte[] plainBytes = Decrypt(passPhrase, cipherTextBytes);
            DelphiInteropUtils.SaveToNativeStream(plainBytes, streamAllocator, stream);
        }

        void ICipher.Scramble(IntPtr data, int count, byte offset)
        {
            byte[] dataBytes = new byte[count];
            Marshal.Copy(data, dataBytes, 0, count);
            dataBytes = Scramble(dataBytes, offset);
            // Exactly count bytes are written back, so a returned array shorter than count makes
            // Marshal.Copy throw; a count of zero copies nothing.
            Marshal.Copy(dataBytes, 0, data, count);
        }

        void ICipher.Unscramble(IntPtr data, int count, byte offset)
        {
            byte[] dataBytes = new byte[count];
            Marshal.Copy(data, dataBytes, 0, count);
            dataBytes = Unscramble(dataBytes, offset);
            Marshal.Copy(dataBytes, 0, data, count);
        }

        #endregion
    }
}
