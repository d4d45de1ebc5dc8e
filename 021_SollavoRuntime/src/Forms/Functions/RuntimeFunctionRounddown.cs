/*
 * Rounds a number toward zero to a given count of digits by delegating to
 * ExcelMathHelpers.RoundDown. Call converts both arguments to doubles before it checks the error
 * flag. A wrong argument count and a failed conversion therefore both end in the invalid-value
 * error.
 */
using System.Collections.Generic;
using Sollavo.Core.Values;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(213)]
    
    public class RuntimeFunctionRounddown<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            var gotError = false;
            // A wrong count only sets the flag. The guarded reads below touch just the arguments
            // that exist, and the check after them returns the error.
            if (numberOfArguments != 2)
            {
                context.LogError("wrong number of arguments to function ROUNDDOWN");
                gotError = true;
            }
            // With no arguments the index is skipped and 0.0 is used, but it never reaches
            // Implementation because the flag is already set.
            var AArgnumber = numberOfArguments > 0 ? context.ResolveAndConvertToDouble(arguments[0], ref gotError) : 0.0;
            var AArgnumberOfDigits = numberOfArguments > 1 ? context.ResolveAndConvertToDouble(arguments[1], ref gotError) : 0.0;
            if (gotError) return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            var resultValue = Implementation(AArgnumber, AArgnumberOfDigits);
            return context.CreateValue(resultValue);
        }

        public double Implementation(double argnumber, double argnumberOfDigits)
        {

            return ExcelMathHelpers.RoundDown(argnumber, argnumberOfDigits);
        }
    }
}
