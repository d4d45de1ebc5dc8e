using System;

namespace FenteDor.Forms.Core.Code
{
    /// <summary>
    /// Indicates an opcode to the UEL Virtual Machine. Also includes information used when
    /// disassembling bytecode into human-readable UEL code. See also ByteBuffer.
    /// </summary>
    public struct UelOpcode
    {
        /// <summary>
        /// Only the value takes part in equality and hashing. Two opcodes with the same byte are
        /// equal even if their names or sizes differ.
        /// </summary>
        private string _name;
        private int _size;
        private byte _value;

        /// <param name="name">The name of the opcode</param>
        /// <param name="size">The size of the opcode</param>
        /// <param name="value">The decimal value of the opcode</param>
        public UelOpcode(string name, int size, byte value)
        {
            // Size and name are stored without any checks.
            _name = name;
            _size = size;
            _value = value;
        }

        /// <summary>
        /// Gets the name of the opcode.
        /// </summary>
        /// <value>
        /// The name of the opcode.
        /// </value>
        public string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Gets the value of the opcode.
        /// </summary>
        /// <value>The value of the opcode.</value>
        public byte Value
        {
            get
            {
                return _value;
            }
        }

        /// <summary>
        /// Gets the size of the opcode.
        /// </summary>
        /// <value>
        /// The size of the opcode.
        /// </value>
        public int Size
        {
            get
            {
                return _size;
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object">Object</see> is equal
        /// to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object">Object</see> to compare with this
        /// instance.</param>
        /// <returns><c>true</c> if the specified <c>Object</c> is equal to this instance;
        /// otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            // Any object that is not a UelOpcode, including null, compares unequal.
            return obj is UelOpcode && this == (UelOpcode)obj;
        }

        /// <summary>
        /// Determines whether the specified <see cref="UelOpcode">UelOpcode</see> is equal
        /// to this instance.
        /// </summary>
        /// <param name="obj">The <c>UelOpcode</c> to compare with this instance.</param>
        /// <returns><c>true</c> if the specified <c>UelOpcode</c> is equal to this instance;
        /// otherwise, <c>false</c>.</returns>
        public bool Equals(UelOpcode obj)
        {
            return this == obj;
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="obj1">The first object to compare.</param>
        /// <param name="obj2">The second object to compare.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(UelOpcode obj1, UelOpcode obj2)
        {
            // Compares the byte value only.
            return obj1._value == obj2._value;
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="obj1">The first object to compare.</param>
        /// <param name="obj2">The second object to compare.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(UelOpcode obj1, object obj2)
        {
            // Routes through Equals(object), so null or a non-opcode on the right gives false.
            return obj1.Equals(obj2);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="obj1">The first object to compare.</param>
        /// <param name="obj2">The second object to compare.</param>
        /// <returns>The result of the condition.</returns>
        public static bool operator !=(UelOpcode obj1, UelOpcode obj2)
        {
            return obj1._value != obj2._value;
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="obj1">The first object to compare.</param>
        /// <param name="obj2">The second object to compare.</param>
        /// <returns>The result of the condition.</returns>
        public static bool operator !=(UelOpcode obj1, object obj2)
        {
            return !obj1.Equals(obj2);
        }

        /// <summary>
        /// Returns a <see cref="System.String">String</see> that represents the current
        /// <see cref="System.Object">Object</see>.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return _name;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance. That is suitable for use in hashing algorithms
        /// and data structures such as a hash table.</returns>
        public override int GetHashCode()
        {
            // The hash is the byte value, 0 to 255, which stays consistent with equality on the
            // value.
            return _value;
        }
    }
}
