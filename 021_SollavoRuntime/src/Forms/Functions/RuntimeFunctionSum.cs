/*
 * Adds up one to thirty arguments through a sum visitor held in a field. Call checks the count.
 * Implementation resets the visitor's value, walks the arguments with it and asks it for the
 * result. Every call on the same instance shares that one visitor, so each call depends on the
 * reset at its start.
 */
using System.Collections.Generic;

using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Forms.Values.Helpers;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Forms.Functions.EvalVisitor;
using static Sollavo.Runtime.Forms.Functions.EvalVisitor.CurriedVisitorExtensions;


namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(4)]
    
    public class RuntimeFunctionSum<TValue>: IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments < 1 || numberOfArguments > 30)
            {
                context.LogError("wrong number of arguments to function SUM");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, numberOfArguments, arguments);
        }

        /// <summary>
        /// Created once per function instance and reused by every Implementation call on it.
        /// </summary>
        private readonly CurriedVisitorSum<IRuntimeValueContext<TValue>,TValue> _sumVisitor = new CurriedVisitorSum<IRuntimeValueContext<TValue>, TValue>();
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Resets the value held in the reused visitor, so state left by an earlier call is not
            // carried into this one.
            _sumVisitor.Value = 0;
            return _sumVisitor.Call(context, arguments, numberOfArguments).GetResult(context);
        }
    }
}
