/*
 * Implements unary minus. Call requires one argument, converts it to a double and wraps the
 * negated number in a new value. Implementation works on plain doubles and does not use the
 * context.
 */
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Reference;
    using Sollavo.Runtime.Values.Proxy;
    using System.Collections.Generic;

    [FunctionMetadata(1013)]
    public class RuntimeFunctionNegate<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Arity and conversion errors share this flag. With no argument, 0 is used without
            // reading the list, and the invalid-value result follows.
            var hadErrors = false;
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function Negate");
                hadErrors = true;
            }
            var argArg = numberOfArguments > 0 ? context.ResolveAndConvertToDouble(arguments[0], ref hadErrors) : 0;
            if (hadErrors)
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            var res = this.Implementation(argArg);
            return context.CreateValue(res);
        }
        public double Implementation(double argArg)
        {
            // Negating 0 gives IEEE negative zero, so for an input of 0 the value passed to
            // CreateValue is -0.0.
            return -argArg;
        }
    }
}
