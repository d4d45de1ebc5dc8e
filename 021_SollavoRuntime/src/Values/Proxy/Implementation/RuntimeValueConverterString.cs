/*
 * Converts runtime values to display strings through the proxy's visitor dispatch, where null from
 * a visit means failure. Errors render through their ToString and lambdas as a fixed marker.
 * App-defined values become a marker for each known type number, or a generic form that
 * recursively converts the wrapped value.
 */
using System;
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values.Proxy.Implementation;
using Sollavo.Runtime.Models.Common;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Values.Proxy.Implementation
{
	
	public class RuntimeValueConverterString<TValue> : ValueConverterString<TValue, IRuntimeValueProxy<TValue>>
		, IRuntimeValueVisitor<IRuntimeValueProxy<TValue>, TValue, string>
		where TValue : class
	{
		/// <summary>
		/// Unlike the struct converters, the null result itself is returned together with gotError
		/// set.
		/// </summary>
		public override string ConvertValue(IRuntimeValueProxy<TValue> context, TValue value, ref bool gotError)
		{
			string result = context.Accept(context, value, this);
			if (result == null)
				gotError = true;
			return result;
		}

		public override bool TryConvert(IRuntimeValueProxy<TValue> context, TValue value, out string result)
		{
			result = context.Accept(context, value, this);
			return result != null;
		}

		public string Visit(IRuntimeValueProxy<TValue> context, CalcValueError value)
		{
			// Unlike the other converters, an error still converts successfully here, to its text.
			return value.ToString();
		}

		public string Visit(IRuntimeValueProxy<TValue> context, Runtime.Reference.IReference value)
		{
			throw new NotImplementedException();
		}

		public string Visit(IRuntimeValueProxy<TValue> context, RuntimeLambda<TValue> value)
		{
			return "#Lambda";
		}

		public string VisitReflected(IRuntimeValueProxy<TValue> context, TValue value)
		{
			return context.Accept(context, value, this);
		}

		/// <summary>
		/// Known app type numbers map to short tags; for example, a SliceRange value yields
		/// "#Slice". Any other number gives "#AppValue(n,inner)", where inner is the wrapped value
		/// converted by this same converter. If that inner conversion yields null, the slot after
		/// the comma is left empty.
		/// </summary>
		public override string Visit(IRuntimeValueProxy<TValue> context, AppDefinedValue<TValue> value)
		{
			switch (value.AppTypeNum)
			{
				case RuntimeAppDefinedValue.Property:
					return "#Property";
				case RuntimeAppDefinedValue.FormatString:
					return "#Format";
				case RuntimeAppDefinedValue.MatchExpression:
					return "#MatchExpression";
				case RuntimeAppDefinedValue.RegularExpression:
					return "#Regex";
				case RuntimeAppDefinedValue.TypeCode:
					return "#TypeCode";
				case RuntimeAppDefinedValue.SliceRange:
					return "#Slice";
				default:
					return "#AppValue(" + value.AppTypeNum + "," + context.Accept(context, value.Value, this) + ")";
			}
		}
	}
}
