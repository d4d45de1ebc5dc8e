/*
 * Implements LOWER. After checking for exactly one argument, it resets the inherited text state
 * and dispatches the argument to this instance as a visitor, then returns the lowercased string.
 * Because the instance is its own visitor, the stored text is shared between calls and cleared
 * first by Implementation.
 */
using System.Collections.Generic;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Forms.Functions.EvalVisitor;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(112)]
    public class RuntimeFunctionLower<TValue> : CurriedVisitorSimpleTextFunc<IRuntimeValueContext<TValue>, TValue>, IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function LOWER");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            var arg1 = arguments[0];
            var impl = Implementation(context);
            var result = RuntimeValueProxy<TValue>.Accept(context, arg1, impl);
            return result.GetResult(context);
        }

        public override string ProcessText(string value)
        {
            // Uses invariant casing, so the result does not depend on the current culture; for
            // example "ÄBC" becomes "äbc".
            return value.ToLowerInvariant();
        }

        public override ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> Duplicate()
        {
            // Returns this instance rather than a copy, so a duplicate shares the stored text.
            return this;
        }

        public ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> Implementation(IRuntimeFunctionContext<TValue> context)
        {
            Init();
            return this;
        }
    }
}
