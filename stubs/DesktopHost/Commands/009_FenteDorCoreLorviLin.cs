// DesktopHost commands for 009_FenteDorCoreLorviLin: the cipher the desktop program gets from
// CoreServicesFactory. As the native program does, the host hands in the bytes as native memory,
// a stream of its own and the native function pointer of its stream allocator (DelphiStream.c),
// which the part calls back to size the stream before it writes the result into it.
using System;
using System.IO;
using System.Runtime.InteropServices;
using FenteDor.Core.LorviLin;

namespace DesktopHost
{
    public static class CoreServicesCommands
    {
        [StructLayout(LayoutKind.Sequential)]
        struct HostStream { public IntPtr Memory; public int Size; }

        [DllImport("delphistream")] static extern IntPtr HostStreamAllocator();
        [DllImport("delphistream")] static extern void HostStreamFree(IntPtr stream);

        /// <summary>
        /// CoreCipher encrypt|decrypt passPhrase inputFile outputFile, or
        /// CoreCipher scramble|unscramble offset inputFile outputFile (in place on the native bytes).
        /// </summary>
        public static int CoreCipher(string[] args)
        {
            ICipher cipher = new CoreServicesFactory().GetCipher();
            byte[] input = File.ReadAllBytes(args[2]);
            IntPtr data = Marshal.AllocHGlobal(Math.Max(input.Length, 1));
            IntPtr stream = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(HostStream)));
            try
            {
                Marshal.StructureToPtr(new HostStream(), stream, false);
                Marshal.Copy(input, 0, data, input.Length);
                byte[] output;
                if (args[0] == "scramble" || args[0] == "unscramble")
                {
                    if (args[0] == "scramble")
                        cipher.Scramble(data, input.Length, byte.Parse(args[1]));
                    else
                        cipher.Unscramble(data, input.Length, byte.Parse(args[1]));
                    output = new byte[input.Length];
                    Marshal.Copy(data, output, 0, output.Length);
                }
                else
                {
                    if (args[0] == "encrypt")
                        cipher.Encrypt(args[1], data, input.Length, HostStreamAllocator(), stream);
                    else
                        cipher.Decrypt(args[1], data, input.Length, HostStreamAllocator(), stream);
                    var written = (HostStream)Marshal.PtrToStructure(stream, typeof(HostStream));
                    output = new byte[written.Size];
                    Marshal.Copy(written.Memory, output, 0, output.Length);
                }
                File.WriteAllBytes(args[3], output);
                Console.WriteLine(args[0].TrimEnd('e') + "ed " + args[2] + " -> " + args[3] + " (" + output.Length + " bytes)");
            }
            finally
            {
                HostStreamFree(stream);
                Marshal.FreeHGlobal(stream);
                Marshal.FreeHGlobal(data);
            }
            return 0;
        }
    }
}
