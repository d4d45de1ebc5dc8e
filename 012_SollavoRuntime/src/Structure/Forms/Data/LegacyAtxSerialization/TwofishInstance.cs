namespace Sollavo.Runtime.Structure.Forms.Data.LegacyAtxSerialization
{
    internal static class BitRotations
    {
        /// <summary>
        /// C# masks shift counts to 5 bits, so a count of 0 shifts right by 0 and returns the value
        /// unchanged.
        /// </summary>
        public static uint RotateLeft(this uint value, int count)
        {
            //there isn't a math.rotate* for 32-bit ints or longs... 
            return (value << count) | (value >> (32 - count));
        }

        public static uint RotateRight(this uint value, int count)
        {
            //there isn't a math.rotate* for 32-bit ints or longs... 
            return (value >> count) | (value << (32 - count));
        }
    }

    /// <summary>
    /// Holds key material as 16 even bytes, 16 odd bytes and 16 S-box key bytes.
    /// </summary>
    internal class KeyInstance
    {
        public int keytype;
        public byte[] k32e = new byte[16]; // even bytes
        public byte[] k32o = new byte[16]; // odd bytes
        public byte[] sboxKeys = new byte[16];
    }
}
