/*
 * COM-visible contract for native cipher calls: Encrypt and Decrypt read a sized raw buffer and
 * write output through allocator and stream handles, while Scramble and Unscramble take a count of
 * bytes and an offset.
 */
using System;
using System.Runtime.InteropServices;

namespace FenteDor.Core.LorviLin
{
    [ComVisible(true)]
    [Guid("1E5B0462-03F6-4331-B108-5ED3B96F374C")]
    public interface ICipher
    {
        void Encrypt(string passPhrase, IntPtr plainText, int plainTextSize, IntPtr streamAllocator, IntPtr stream);
        void Decrypt(string passPhrase, IntPtr cipherText, int cipherTextSize, IntPtr streamAllocator, IntPtr stream);
        void Scramble(IntPtr data, int count, byte offset);
        void Unscramble(IntPtr data, int count, byte offset);
    }
}
