/*
 * Tests whether a value matches a type code. The second argument must resolve to an app-defined
 * value of the TypeCode kind. Its inner string and the deep-resolved first argument then go to
 * MatchesTypeCodeString, whose result is wrapped as a runtime value.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;
using System;
using System.Collections.Generic;
using Sollavo.Runtime.Models.Common;

#pragma warning disable CS1591

namespace Sollavo.Runtime.Forms.Functions
{
	[FunctionMetadata(1027)]
	public class RuntimeFunctionTypetest<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			if (numberOfArguments != 2)
			{
                context.LogError("wrong number of arguments to function TypeTest");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

            return Implementation(context, arguments[0], arguments[1]);
		}

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue value, TValue type)
        {
            bool gotError = false;
            // Resolution failures set the flag rather than throwing, so the check below handles
            // them.
            var appType = context.ResolveToAppDefinedValue(type, ref gotError);
            value = context.DeepResolveToValue(value);

            // Only this branch can produce a test result; a bad type argument never yields a
            // negative answer, it yields the invalid-value error.
            if (!gotError && appType.AppTypeNum == RuntimeAppDefinedValue.TypeCode)
            {
                var typeCode = context.ResolveToString(appType.Value, ref gotError);
                var result = RuntimeValueProxy<TValue>.Proxy.MatchesTypeCodeString(value, typeCode, ref gotError);

                // A failure while reading the type code or matching also falls through to the
                // invalid-value error instead of returning the result.
                if (!gotError)
                    return RuntimeValueProxy<TValue>.Proxy.CreateValue(result);
            }

            return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
        }
    }
}
