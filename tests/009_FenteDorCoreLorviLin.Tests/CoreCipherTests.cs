/*
 * Run copies the input into unmanaged memory and zeroes a HostStream block. It hands both to the
 * cipher from CoreServicesFactory together with the native allocator, which the cipher calls back
 * to size the block. Afterwards Run reads Memory and Size back into a managed array. The encrypt
 * test checks this output against the managed Cipher and against a native decrypt. Scramble and
 * Unscramble are checked separately, changing bytes in place with no stream.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace FenteDor.Core.LorviLin.Tests
{
    /// <summary>Runs the COM cipher as the native program does: bytes in native memory, and the
    /// native stream allocator (stubs/DelphiStream) called back to size the output stream.</summary>
    public class CoreCipherTests
    {
        [StructLayout(LayoutKind.Sequential)]
        struct HostStream { public IntPtr Memory; public int Size; }

        [DllImport("delphistream")] static extern IntPtr HostStreamAllocator();
        [DllImport("delphistream")] static extern void HostStreamFree(IntPtr stream);

        static byte[] Run(bool encrypt, string passPhrase, byte[] input)
        {
            ICipher cipher = new CoreServicesFactory().GetCipher();
            IntPtr data = Marshal.AllocHGlobal(input.Length);
            IntPtr stream = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(HostStream)));
            try
            {
                // The block is zeroed so that Memory starts as a null pointer and Size as 0 before
                // the allocator fills them in.
                Marshal.StructureToPtr(new HostStream(), stream, false);
                Marshal.Copy(input, 0, data, input.Length);
                if (encrypt)
                    cipher.Encrypt(passPhrase, data, input.Length, HostStreamAllocator(), stream);
                else
                    cipher.Decrypt(passPhrase, data, input.Length, HostStreamAllocator(), stream);
                // The cipher writes through the pointer, so the structure is read back only after
                // the call.
                var written = (HostStream)Marshal.PtrToStructure(stream, typeof(HostStream));
                var output = new byte[written.Size];
                Marshal.Copy(written.Memory, output, 0, output.Length);
                return output;
            }
            finally
            {
                // HostStreamFree releases whatever the stream still holds before the block that
                // holds the structure is itself freed.
                HostStreamFree(stream);
                Marshal.FreeHGlobal(stream);
                Marshal.FreeHGlobal(data);
            }
        }

        [Fact]
        public void EncryptsIntoTheHostStreamAndDecryptsBack()
        {
            byte[] plain = Encoding.ASCII.GetBytes("client data for the native program");
            byte[] encrypted = Run(true, "phrase", plain);
            // Output made through the native path decrypts with the managed Cipher too, so both
            // paths agree on the format.
            Assert.Equal(plain, new Cipher().Decrypt("phrase", encrypted));
            Assert.Equal(plain, Run(false, "phrase", encrypted));
            // A wrong pass phrase throws CryptographicException rather than returning wrong bytes.
            Assert.Throws<CryptographicException>(() => Run(false, "wrong", encrypted));
        }

        [Fact]
        public void ScrambleWorksInPlaceOnNativeMemory()
        {
            ICipher cipher = new CoreServicesFactory().GetCipher();
            byte[] plain = { 1, 2, 3, 250 };
            IntPtr data = Marshal.AllocHGlobal(plain.Length);
            try
            {
                Marshal.Copy(plain, 0, data, plain.Length);
                cipher.Scramble(data, plain.Length, 7);
                var scrambled = new byte[plain.Length];
                Marshal.Copy(data, scrambled, 0, plain.Length);
                // The expected bytes equal each input XOR 7: 1 ^ 7 = 6, 2 ^ 7 = 5, 3 ^ 7 = 4, and
                // 250 ^ 7 = 253.
                Assert.Equal(new byte[] { 6, 5, 4, 253 }, scrambled);
                // Unscrambling with the same value of 7 restores the original bytes in the same
                // memory.
                cipher.Unscramble(data, plain.Length, 7);
                Marshal.Copy(data, scrambled, 0, plain.Length);
                Assert.Equal(plain, scrambled);
            }
            finally
            {
                Marshal.FreeHGlobal(data);
            }
        }
    }
}
