/*
 * Implements LEFTB with one or two arguments using the same chain LEFT builds: a text-currying
 * wrapper around the LEFT visitor. For the same arguments its results therefore match LEFT's. Each
 * call resets the chain before feeding it the arguments.
 */
using System.Collections.Generic;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Forms.Functions.EvalVisitor;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(208)]
    public class RuntimeFunctionLeftb<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        /// <summary>
        /// Holds the chain made in the constructor; it is reset on every call and lives as long as
        /// the instance.
        /// </summary>
        private readonly ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> _rightFuncVisitor;

        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments < 1 || numberOfArguments > 2)
            {
                context.LogError("wrong number of arguments to function LEFTB");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, numberOfArguments, arguments);
        }

        public RuntimeFunctionLeftb()
        {
            _rightFuncVisitor = new CurryText<IRuntimeValueContext<TValue>, TValue>(new CurriedVisitorFuncLeft<IRuntimeValueContext<TValue>, TValue>());
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Init must come before Call so the chain starts from a clean state.
            _rightFuncVisitor.Init();
            return _rightFuncVisitor.Call(context, arguments, numberOfArguments).GetResult(context);
        }
    }
}
