using System.Collections.Generic;
using System.Linq;

using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Forms.Values.Helpers;

using static Sollavo.Runtime.Forms.Functions.EvalVisitor.CurriedVisitorExtensions;
using Sollavo.Runtime.CalculationModel;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(183)]
    
    public class RuntimeFunctionProduct<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Accepts 1 to 30 arguments. Anything outside that range is logged and rejected before
            // any value is resolved.
            if (numberOfArguments < 1 || numberOfArguments > 30)
            {
                context.LogError("wrong number of arguments to function PRODUCT");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            var gotError = false;
            var nums = context.ResolveAndConvertToDoubles(arguments, () => gotError=true);
            // The product is built before the error check, so any conversion failure discards it.
            // Seeded with 1, so no number left (every argument failed to convert) still gives a
            // product and the error check below answers.
            var result = context.CreateValue(nums.Aggregate(1.0, (v1, v2) => v1 * v2));
            // One unconvertible argument turns the whole result into an invalid-value error.
            if (gotError)
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            return result;
        }
    }
}
