using System;
using System.Runtime.InteropServices;

namespace FenteDor.Forms.Core
{
    /// <summary>
    /// Static class with the ACTUAL size for basic types
    /// </summary>
    public static class TypeSize
    {
        /// <summary>
        /// Size of Char
        /// </summary>
        public const int Char = 2;

        /// <summary>
        /// Size of Byte
        /// </summary>
        public static readonly int Byte = Marshal.SizeOf(typeof(Byte));

        /// <summary>
        /// Size of Boolean
        /// </summary>
        public static readonly int Boolean = Marshal.SizeOf(typeof(Boolean));

        /// <summary>
        /// Size of Short
        /// </summary>
        public static readonly int Int16 = Marshal.SizeOf(typeof(Int16));

        /// <summary>
        /// Size of Integer
        /// </summary>
        public static readonly int Int32 = Marshal.SizeOf(typeof(Int32));

        /// <summary>
        /// Size of Long
        /// </summary>
        public static readonly int Int64 = Marshal.SizeOf(typeof(Int64));

        /// <summary>
        /// Size of Long
        /// </summary>
        public static readonly int Long = Marshal.SizeOf(typeof(Int64));

        /// <summary>
        /// Size of Float
        /// </summary>
        public static readonly int Float = Marshal.SizeOf(typeof(Single));

        /// <summary>
        /// Size of Double
        /// </summary>
        public static readonly int Double = Marshal.SizeOf(typeof(Double));

        /// <summary>
        /// Size of Decimal
        /// </summary>
        public static readonly int Decimal = Marshal.SizeOf(typeof(Decimal));

        /// <summary>
        /// Size of DateTime
        /// </summary>
        public static readonly int DateTime = Marshal.SizeOf(typeof(Int64));
    }
}
