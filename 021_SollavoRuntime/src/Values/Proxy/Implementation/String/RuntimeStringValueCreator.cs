/*
 * Maps the single-character type prefix of string-represented runtime values to a variant type,
 * extending the core string creator with runtime kinds such as errors, references and arrays. It
 * also writes an error value as its prefix followed by the error's text.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values.Proxy.Implementation.String;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Values.Proxy.Implementation.String
{
	public class RuntimeStringValueCreator : StringValueCreator, IRuntimeValueCreator<string>
	{
		/// <summary>
		/// These prefixes are protected constants so that PrefixToType and CreateValue agree on the
		/// same characters.
		/// </summary>
		protected const char ValuePrefixError = 'E';
		protected const char ValuePrefixReference = 'X';
		protected const char ValuePrefixCellDataArray = 'A';
		protected const char ValuePrefixValueArray = 'V';
		protected const char ValuePrefixArrayRef = '@';
		protected const char ValuePrefixReflectedReference = '/';

		/// <summary>
		/// Prefixes are case sensitive: 'D' is DateTime but 'd' is Decimal, and 'B' is Boolean but
		/// 'b' is ByteArray. Any unlisted character throws ArgumentOutOfRangeException. The method
		/// is declared new, so calls made through the base StringValueCreator type do not reach it.
		/// </summary>
		public static new VariantType PrefixToType(char prefix)
		{
			switch (prefix)
			{
				case 'R':
					return VariantType.Double;
				case 'I':
					return VariantType.Int32;
				case 'S':
					return VariantType.String;
				case 'B':
					return VariantType.Boolean;
				case 'U':
					return VariantType.Guid;
				case 'D':
					return VariantType.DateTime;
				case ValuePrefixError:
					return RuntimeVariantType.Error;
				case '?':
					return VariantType.Unset;
				case 'N':
					return VariantType.Empty;
				case ValuePrefixReference:
					return RuntimeVariantType.Reference;
				case ValuePrefixCellDataArray:
					return RuntimeVariantType.CellDataArray;
				case ValuePrefixValueArray:
					return RuntimeVariantType.ValueArray;
				case ValuePrefixArrayRef:
					return RuntimeVariantType.ArrayRef;
				case ValuePrefixReflectedReference:
					return RuntimeVariantType.ReflectedReference;
				case 'd':
					return VariantType.Decimal;
				case 'L':
					return VariantType.ValueList;
				case 'b':
					return VariantType.ByteArray;
			}
			throw new System.ArgumentOutOfRangeException("prefix");
		}

		public string CreateValue(CalcValueError value)
		{
			// Concatenating the char with the string puts 'E' first, followed by the error's text,
			// and PrefixToType maps that leading 'E' back to the Error type.
			return ValuePrefixError + value.ToString();
		}

		public string CreateValue(IReference reference)
		{
			throw new System.NotImplementedException();
		}

		public string CreateValue(RuntimeLambda<string> lambda)
		{
			throw new System.NotImplementedException();
		}

		public string CreateReflectReference(string innerReference)
		{
			throw new System.NotImplementedException();
		}
	}
}
