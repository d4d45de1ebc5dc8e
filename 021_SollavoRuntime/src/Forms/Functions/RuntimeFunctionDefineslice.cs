/*
 * Builds a slice description from a start, an end and an optional stride. Call checks that there
 * are two or three arguments, converts each argument that is present to a double, and calls
 * Implementation only when nothing failed. Implementation truncates the numbers to integers and
 * packs them into a list value of two or three elements. It then wraps that list as an app-defined
 * value, which is what the formula receives.
 */
namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.Reference;
    using Sollavo.Core.Values.Proxy;
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Models.Common;
    using Sollavo.Runtime.Values.Proxy;
    using System.Collections.Generic;

    [FunctionMetadata(1025)]
    public class RuntimeFunctionDefineslice<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // A single flag collects the arity error and every conversion error, so any of them
            // leads to the same invalid-value result below.
            var hadErrors = false;
            if (numberOfArguments < 2 || numberOfArguments > 3)
            {
                context.LogError("wrong number of arguments to function DEFINESLICE");
                hadErrors = true;
            }
            // Absent arguments are replaced by 0 instead of being read, which keeps each
            // arguments[i] in range. With too few arguments the flag is already set, so these
            // zeros never reach Implementation.
            var argstart = numberOfArguments > 0 ? context.ResolveAndConvertToDouble(arguments[0], ref hadErrors) : 0;
            var argend = numberOfArguments > 1 ? context.ResolveAndConvertToDouble(arguments[1], ref hadErrors) : 0;
            var argstride = numberOfArguments > 2 ? context.ResolveAndConvertToDouble(arguments[2], ref hadErrors) : 0;
            if (hadErrors)
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            return this.Implementation(context, argstart, argend, argstride);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, double argstart, double argend, double argstride)
        {
	        TValue[] arrayvalues;
	        // An omitted stride and an explicit stride of 0 both arrive here as 0 and produce the
	        // same two-element list.
	        if (argstride != 0)
	        {
		        // The int casts truncate toward zero, so start 2.9, end -1.5 and stride 1 become
		        // the list 2, -1, 1.
		        arrayvalues = new TValue[] {
			        RuntimeValueProxy<TValue>.Proxy.CreateValue((int)argstart),
			        RuntimeValueProxy<TValue>.Proxy.CreateValue((int)argend),
			        RuntimeValueProxy<TValue>.Proxy.CreateValue((int)argstride)
		        };
	        }
	        else
	        {
		        arrayvalues = new TValue[] {
			        RuntimeValueProxy<TValue>.Proxy.CreateValue((int)argstart),
			        RuntimeValueProxy<TValue>.Proxy.CreateValue((int)argend)
		        };
	        }
	        var arrayvalue = RuntimeValueProxy<TValue>.Proxy.CreateValueFromList(arrayvalues);
	        // The list is wrapped as an app-defined value tagged SliceRange; consumers recognise a slice
	        // by that tag, so it must stay in step with them.
	        return RuntimeValueProxy<TValue>.Proxy.CreateValue(new AppDefinedValue<TValue>(RuntimeAppDefinedValue.SliceRange, arrayvalue));
        }
    }
}
