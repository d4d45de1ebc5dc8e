/*
 * Rebuilds a Variant from a raw value in any representation TSource. ValueProxy<TSource>.Accept
 * dispatches the raw value to the Visit method for its kind, and this visitor returns the matching
 * Variant. Scalar kinds become Variants through Variant's implicit operators. Enhanced,
 * app-defined and list values recurse by passing this same visitor back to Accept for each inner
 * value. The context argument is an UnusedType placeholder throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sollavo.Core.Values.Proxy;

namespace Sollavo.Core.Values
{
	public class VariantCreatorVisitor<TSource> : IValueVisitor<UnusedType, TSource, Variant>
	{
		public Variant VisitSpecial(UnusedType unusedContext, VariantTypeNum specialType)
		{
			// Special kinds return the shared static instances, so repeated conversions of Unset
			// yield the same object; any other type number is out of range.
			switch (specialType)
			{
				case VariantTypeNum.Unset:
					return Variant.UnsetValue;
				case VariantTypeNum.Empty:
					return Variant.EmptyValue;
				case VariantTypeNum.Sentinal:
					return Variant.SentinalValue;
				default:
					throw new ArgumentOutOfRangeException("specialType");
			}
		}

		public Variant Visit(UnusedType unusedContext, double value)
		{
			return value;
		}

		public Variant Visit(UnusedType unusedContext, int value)
		{
			return value;
		}

		public Variant Visit(UnusedType unusedContext, string value)
		{
			return value;
		}

		public Variant Visit(UnusedType unusedContext, bool value)
		{
			return value;
		}

		public Variant Visit(UnusedType unusedContext, Guid value)
		{
			return value;
		}

		public Variant Visit(UnusedType unusedContext, DateTime value)
		{
			return value;
		}

		public Variant Visit(UnusedType unusedContext, EnhancedValue<TSource> value)
		{
			return Variant.Create(new EnhancedValue<Variant>(
					ValueProxy<TSource>.Accept<UnusedType, Variant>(UnusedType.UnusedValue, value.Value, this),
					ValueProxy<TSource>.Accept<UnusedType, Variant>(UnusedType.UnusedValue, value.ExtraData, this)));
		}

		public Variant Visit(UnusedType unusedContext, AppDefinedValue<TSource> value)
		{
			return Variant.Create(new AppDefinedValue<Variant>(
					value.AppTypeNum,
					ValueProxy<TSource>.Accept<UnusedType, Variant>(UnusedType.UnusedValue, value.Value, this)));
		}

		public Variant Visit(UnusedType unusedContext, IEnumerable<TSource> valueList)
		{
			// Select is deferred and Variant.Create(list) then reads each element's RawValue, so
			// each inner raw value is visited when that sequence is enumerated.
			return Variant.Create(valueList.Select(v => ValueProxy<TSource>.Accept<UnusedType, Variant>(UnusedType.UnusedValue, v, this)));
		}

		public Variant Visit(UnusedType unusedContext, byte[] value)
		{
			return value;
		}

		public Variant Visit(UnusedType unusedContext, decimal value)
		{
			return value;
		}
	}
}
