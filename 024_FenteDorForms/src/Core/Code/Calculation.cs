/*
 * Calculation holds a block of engine bytecode together with a single read cursor. A caller reads
 * an opcode with NextOpcode and then the operands that opcode needs through the NextOperand and
 * GetBytes methods; each of them reads at the cursor and moves it past what was read. The reads
 * must therefore follow the exact byte layout that was written. JumpTo moves the cursor relative
 * to its current position and ResetOpcodeIndex rewinds it to the start. Equality and hashing look
 * only at the bytes, never at the cursor.
 */
using System;
using System.Globalization;
using System.Text;

namespace FenteDor.Forms.Core.Code
{
	/// <summary>
	/// Engine Language ByteCode
	/// This Class represents the arguments for the engine
	/// It all comes in as a byte[] which is converted to opcodes
	/// and operands to be interpreted by the engine itself.
	/// 
	/// This structure represents a calculation only but not 
	/// the data it operates on.
	/// </summary>
	public sealed class Calculation
	{
		private const int _defaultCalculationSize = 0;
		private byte[] _byteCode;
		/// <summary>
		/// The one cursor shared by every read method, GetBytes and JumpTo.
		/// </summary>
		private int _opcodeIndex = 0;

        public Calculation()
        {
            _byteCode = new byte[_defaultCalculationSize];
        }
		public Calculation(byte[] data)
		{
			// A null argument becomes an empty array, so Length and IsEmpty still work; a non-null
			// array is kept by reference.
			if (data != null)
			{
				_byteCode = data;
			}
			else
			{
                _byteCode = new byte[_defaultCalculationSize];
			}
		}

        public int Length
        {
            get { return _byteCode.Length; }
        }

        public bool IsEmpty
        {
            get
            {
                return _byteCode.Length == 0;
            }
        }


		public UelOpcodeValue NextOpcode()
		{
			// Running off the end yields EndOfCalc instead of throwing, which is what ends the
			// interpreter loop. The operand readers have no such check, so reading past the end
			// throws.
			if ( _opcodeIndex < _byteCode.Length )
			{
				return (UelOpcodeValue)_byteCode[_opcodeIndex++];
			}
			else
			{
				return UelOpcodeValue.EndOfCalc;
			}
		}

		public byte NextOperandByte()
		{
			return _byteCode[_opcodeIndex++];
		}

		public Int16 NextOperandInt16()
		{
			Int16 value = BitConverter.ToInt16(_byteCode, _opcodeIndex);
			_opcodeIndex += TypeSize.Int16;
			return value;
		}

		public Int32 NextOperandInt32()
		{
			Int32 value = BitConverter.ToInt32(_byteCode, _opcodeIndex);
			_opcodeIndex += TypeSize.Int32;
			return value;
		}

        public Int64 NextOperandInt64()
        {
            Int64 value = BitConverter.ToInt64(_byteCode, _opcodeIndex);
            _opcodeIndex += TypeSize.Long;
            return value;
        }

		public Double NextOperandDouble()
		{
			Double value = BitConverter.ToDouble(_byteCode, _opcodeIndex);
            _opcodeIndex += TypeSize.Double;
			return value;
		}

		public decimal NextOperandDecimal()
		{
			//NOTE: As far as I can tell, the decimal literal cannot be compacted
			Int32[] bits = new Int32[ 4 ] ;
			// The four Int32 values are read in the order the decimal(int[]) constructor expects:
			// low, mid and high words, then flags. That is 16 bytes in all.
			for ( int ii=0 ; ii < bits.Length ; ii++ )
			{
				bits[ii] = NextOperandInt32();
			}
			decimal decimalValue = new decimal( bits );
			return decimalValue;
		}

		public bool NextOperandBool()
		{
			byte value = _byteCode[_opcodeIndex++];
			// Any nonzero byte reads as true.
			if (value == 0x00)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		public string NextOperandString()
		{
			Int32 strByteLength = 0;
			// The flag chooses the width of the length prefix: false means one byte (at most 255
			// characters), true means an Int32. The length counts UTF-16 characters, so flag 0
			// with length 3 decodes the next 6 bytes.
			bool twoBytes = NextOperandBool();
			if (twoBytes)
			{
				strByteLength = NextOperandInt32();
			}
			else
			{
				strByteLength = NextOperandByte();
			}
			UnicodeEncoding encoding = new UnicodeEncoding();
			strByteLength *= 2;  //double byte characters
			string nextString = encoding.GetString(_byteCode, _opcodeIndex, strByteLength);
			_opcodeIndex += strByteLength;
			return nextString;
		}

		public DateTime NextOperandDateTime()
		{
			Int64 ticks = NextOperandInt64();
			DateTime dt = new DateTime(ticks);
			return dt;
		}

        public byte[] GetBytes()
        {
            // The count prefix is a single byte, so this overload returns at most 255 bytes.
            byte countOfBytes = NextOperandByte();
            return GetBytes(countOfBytes);
        }

		public byte[] GetBytes(int count)
		{
			// Checked before copying so the cursor never moves past the end; a count of 0 returns
			// an empty array.
			if (_opcodeIndex + count > Length)
			{
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                    "Cannot GetBytes[{0}] from current position[{1}] because calc contains only [{2}] opcodes/operands", count, _opcodeIndex, Length));
			}

			byte[] b = new byte[count];
			System.Array.Copy( _byteCode, _opcodeIndex, b, 0, count );
			_opcodeIndex += count;
			return b;
		}

		public void JumpTo(int offset)
		{
			// The offset is relative to the cursor after the jump's own operand. With Length 10
			// and cursor 4, offset 6 lands on 10, where NextOpcode returns EndOfCalc; offset 7
			// throws.
			if (Length >= _opcodeIndex + offset)
			{
				_opcodeIndex += offset;
			}
			else
			{
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                    "Cannot JumpTo[{0}] from current position[{1}] because calc contains only [{2}] opcodes/operands", offset, _opcodeIndex, Length));
            }
		}

        public void ResetOpcodeIndex()
        {
            _opcodeIndex = 0;
        }

        #region equality and equivalence
        public override bool Equals(object obj)
        {
            return (obj != null && obj.GetType() == GetType() && this == (Calculation)obj);
        }

        public bool Equals(Calculation obj)
        {
            return (this == obj);
        }

        public override int GetHashCode()
        {
            // XOR of every byte, so equal arrays hash equal and an empty one gives 0; byte order
            // is ignored, so {1,2} and {2,1} both give 3.
            int hashKey = 0;
            foreach (byte value in _byteCode)
            {
                hashKey ^= value;
            }
            return hashKey;
        }
        
        public static bool operator == (Calculation c1, Calculation c2)
        {
            // The reference check also covers two nulls; after that, two calculations are equal
            // only if they are the same length and every byte matches.
            if (ReferenceEquals(c1, c2))
            {
                return true;
            }
            if (ReferenceEquals(c1, null) || ReferenceEquals(c2, null))
            {
                return false;
            }
            if (c1.Length == c2.Length)
            {
                for (int ii = 0; ii < c1.Length; ii++)
                {
                    if (c1._byteCode[ii] != c2._byteCode[ii])
                    {
                        return false;
                    }
                }
                //all elements test equal
                return true;
            }
            return false;
        }
        public static bool operator == (Calculation c1, object obj)
        {
            // Goes through Equals(object), which also requires the exact same runtime type.
            return c1.Equals(obj);
        }
        public static bool operator !=(Calculation c1, Calculation c2)
        {
            return !(c1 == c2);
        }
        public static bool operator !=(Calculation c1, object obj)
        {
            return !c1.Equals(obj);
        }
        #endregion //equivalence and equality
    }
}
