/*
 * Implements LEFT with one or two arguments by delegating to a visitor chain: a text-currying
 * wrapper around the LEFT visitor. Each call reinitializes that chain, feeds it the arguments, and
 * asks the resulting visitor for the value.
 */
using System.Collections.Generic;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Forms.Functions.EvalVisitor;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(115)]
    public class RuntimeFunctionLeft<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        /// <summary>
        /// Built once in the constructor and reused across calls, so its state lives as long as
        /// this function object.
        /// </summary>
        private readonly ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> _visitor;

        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments < 1 || numberOfArguments > 2)
            {
                context.LogError("wrong number of arguments to function LEFT");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, numberOfArguments, arguments);
        }

        public RuntimeFunctionLeft()
        {
            _visitor = new CurryText<IRuntimeValueContext<TValue>, TValue>(new CurriedVisitorFuncLeft<IRuntimeValueContext<TValue>, TValue>());
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Reset before use so state from a previous call does not carry into this result.
            _visitor.Init();
            return _visitor.Call(context, arguments, numberOfArguments).GetResult(context);
        }
    }
}
