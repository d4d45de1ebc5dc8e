using System;
using System.Collections.Generic;

namespace FenteDor.Forms.Core {
    /// <summary>
    /// Container for conversion routinges.  All methods are static.
    /// </summary>
    public static class TelrolixConvert {
        /// <summary>
        /// Converts boolean value to an integer, retuning 1 if true or 0 if false
        /// </summary>
        /// <param name="input">Boolean value to convert.</param>
        /// <returns>If true 1, otherwise 0.</returns>
        public static int ToInt(bool input) {
            // Non-zero maps only from true; callers can sum these to count true flags.
            if(input) {
                return 1;
            }
            return 0;
        }

        /// <summary>Converts a single DateTime to its binary Byte array value.</summary>
        /// <param name="input">The DateTime to convert to binary.</param>
        /// <returns>Binary byte array representing DateTime.</returns>
        public static byte[] GetBytes(DateTime input) {
            // Stores the raw 64-bit tick count, 8 bytes in machine byte order; the DateTime Kind
            // is not kept.
            return BitConverter.GetBytes(input.Ticks);
        }

        /// <summary>Converts an array of two 16 bit integers into int (32bit) with binary representation </summary>
        /// <param name="input"> an array of 16 bit integers - must be size 2. </param>
        /// <returns>Integer composed of both 16 bit integers, first in first 16 bits, second in next 16 bits.</returns>
        /// <example>
        /// source 16 bit                  labeled bits in   label with normal   what is returned
        ///      integers                   source integer    bit high to low     in the int32 return
        /// 0000000000000001 0000000000000010 => 00000000000000010000000000000001  S2b1(1)  S2b2(2)   0x00020001
        /// </example>
        public static int Int16ArrayToKey(short[] input) {
            // Any length other than exactly 2 throws, including shorter arrays, so both indexes
            // below are always valid.
            if(input.Length != 2) {
                throw new ArgumentOutOfRangeException("input", input.Length,
                  "At most, only 2 16-bit integers can be passed to Int16ArrayToKey.");
            }
            // New UDT array to hold it all
            var byteArray = new byte[8];
            // Save the result in this array
            BitConverter.GetBytes(input[1]).CopyTo(byteArray, 0);
            // input[0] fills bytes 2-3, the high half on a little-endian machine, and input[1]
            // fills the low half; only the first 4 of the 8 bytes are read back. For {1, 2} the
            // result is 0x00010002.
            BitConverter.GetBytes(input[0]).CopyTo(byteArray, 2);

            // Return result
            return BitConverter.ToInt32(byteArray, 0);

        }

        /// <summary>Converts an int (32 bit, with representation of two 16 bit ints )to an array of two int16 </summary>
        /// <param name="key">int32 with binary representation of two 16 bit non-sign integers. </param>
        /// <returns>array of two 16 bit non-sign integers.</returns>
        /// <example> If key = 0x00020001 (binary bits 0000000000000010 0000000000000001) low 4 bits are hex bits, others binary bits 
        /// the return[0] = 0x0001 ( 0000000000000001 - or 1 ), return[1] = 0x0002 (0000000000000010 or 2)
        /// </example>
        public static short[] KeyToInt16Array(int key) {
            //New UDT array to hold the keys
            short[] stuff = new short[2];
            
            // Get a byte array
            var byteArray = BitConverter.GetBytes(key);
            
            //Save the results as negative being together
            stuff[1] = BitConverter.ToInt16(byteArray, 0);
            // High half to [0] and low half to [1], the reverse of Int16ArrayToKey, so the pair
            // round-trips. For 0x00010002 this gives {1, 2}; a half at 0x8000 or above comes back
            // negative.
            stuff[0] = BitConverter.ToInt16(byteArray, 2);

            // Return result

            return stuff;
        }


        /// <summary>Converts an int to its binary Byte array value.</summary>
        /// <param name="key">The int(32 bit integer) to convert to binary.</param>
        /// <returns>Binary byte array representing value of int.</returns>
        public static byte[] KeyToByteArray(int key) {
            // Four bytes in machine byte order; ByteArrayToKey reverses it on the same machine.
            return BitConverter.GetBytes(key);
        }


        /// <summary>Converts a Byte array binary value to its equivalent Int32 value. </summary>
        /// <param name="input">The byte array to convert to an int.</param>
        /// <returns>Int32 value of the byte array passed.</returns>
        public static int ByteArrayToKey(byte[] input) {
            // Exactly 4 bytes are required; a longer array is rejected rather than truncated.
            if(input.Length != 4) {
                throw new ArgumentOutOfRangeException("input", input.Length,
                  "At most, only 4 bytes can be passed to ByteArrayToKey.");
            }
            return BitConverter.ToInt32(input, 0);

        }
    }
}
