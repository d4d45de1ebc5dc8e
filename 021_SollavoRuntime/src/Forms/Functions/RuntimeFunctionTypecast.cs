/*
 * Converts a value to the type named by a type-code argument. Implementation resolves the second
 * argument to an app-defined value and deep-resolves the first. Only when the app-defined value is
 * of the TypeCode kind does it read the inner string and convert the value through
 * ConvertUsingTypeCode. Every failure along the way becomes the invalid-value error.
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
	[FunctionMetadata(1026)]
	public class RuntimeFunctionTypecast<TValue> : IRuntimeFunction<TValue>
		where TValue : class
	{
		public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
		{
			if (numberOfArguments != 2)
			{
				context.LogError("wrong number of arguments to function TypeCast");
				return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
			}

			return Implementation(context, arguments[0], arguments[1]);
		}

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue value, TValue type)
        {
            bool gotError = false;
            // A failed resolution sets the shared flag instead of throwing, and later steps read
            // that flag.
            var appType = context.ResolveToAppDefinedValue(type, ref gotError);
            var convertValue = context.DeepResolveToValue(value);

            // A resolution failure and an app-defined value of any other kind lead to the same
            // error, and in neither case is the type code read.
            if (gotError || appType.AppTypeNum != RuntimeAppDefinedValue.TypeCode)
                gotError = true;
            else
            {
                var typeCode = context.ResolveToString(appType.Value, ref gotError);

                // A conversion failure is reported through the same flag, so the error check below
                // covers resolution, type-code reading and conversion together.
                convertValue = RuntimeValueProxy<TValue>.Proxy.ConvertUsingTypeCode(convertValue, typeCode, ref gotError);
            }

            if (gotError)
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            
            // if the value was successfully converted, keep it
            return convertValue;
        }
    }
}
