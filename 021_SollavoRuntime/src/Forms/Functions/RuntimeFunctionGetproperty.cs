/*
 * Reads a named property of a value; the only name handled is "Count". Implementation
 * deep-resolves the object, unwraps the property argument from an app-defined value to its name
 * text, and switches on that name. CountProperty then measures strings by their characters and
 * value lists by their items.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS1591

namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(1029)]
	public class RuntimeFunctionGetproperty<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			// Both an object and a property name are required; any other count logs an error and
			// returns the invalid-value error.
			if (numberOfArguments != 2)
			{
                context.LogError("wrong number of arguments to function GetProperty");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, arguments[0], arguments[1]);
		}

        private static TValue CountProperty(IRuntimeFunctionContext<TValue> context, TValue value)
        {
            switch (RuntimeValueProxy<TValue>.Proxy.GetValueType(value).TypeNum)
            {
                case (int)VariantTypeNum.String:
                    return RuntimeValueProxy<TValue>.Proxy.CreateValue(RuntimeValueProxy<TValue>.Proxy.ActualValue<string>(value).Length);

                case (int)VariantTypeNum.ValueList:
                    // Count() walks the whole enumerable, so a list of three values gives 3.
                    return RuntimeValueProxy<TValue>.Proxy.CreateValue(RuntimeValueProxy<TValue>.Proxy.ActualValue<IEnumerable<TValue>>(value).Count());
            }

            // Types other than string and value list give the invalid-value error.
            return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue Object, TValue Property)
        {
            Object = context.DeepResolveToValue(Object);
            // Unlike the object, the property argument is not resolved first; it must already be
            // an app-defined value whose inner value holds the name text.
            var value = ValueProxy<TValue>.Proxy.ActualValue<AppDefinedValue<TValue>>(Property).Value;
            var propertyStr = ValueProxy<TValue>.Proxy.ActualValue<string>(value);

            // Matching is exact and case-sensitive, so "count" falls through to the
            // not-implemented error.
            switch(propertyStr)
            {
                case "Count":
                    return CountProperty(context, Object);
            }

            return RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented;
        }
	}
}
