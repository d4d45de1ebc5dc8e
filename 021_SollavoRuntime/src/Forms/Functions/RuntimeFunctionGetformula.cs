/*
 * Implements GETFORMULA with one argument. Call checks the count and resets this instance through
 * Implementation. It then lets the argument dispatch to this visitor and returns the stored
 * formula text as a value. The instance is its own visitor, so _formula is state shared across
 * calls, and each call clears it first.
 */
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Forms.Functions.EvalVisitor;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(429)]
    public class RuntimeFunctionGetformula<TValue> : CurriedVisitorResolvedCell<IRuntimeValueContext<TValue>, TValue>, IRuntimeFunction<TValue>
        where TValue : class
    {
        private string _formula;

        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Any count other than exactly one logs an error and yields the invalid-value error
            // without reading the arguments.
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function GETFORMULA");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            var arg1 = arguments[0];
            var impl = Implementation(context);
            // Accept routes the argument to the matching Visit overload. The visitor it returns,
            // which may be an error visitor, produces the final result.
            var result = RuntimeValueProxy<TValue>.Accept(context, arg1, impl);
            return result.GetResult(context);
        }

        public override TValue GetResult(IRuntimeValueContext<TValue> context)
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(_formula);
        }

        public override ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> Duplicate()
        {
            return new RuntimeFunctionGetformula<TValue>
            {
                _formula = _formula
            };
        }

        public ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> Implementation(IRuntimeFunctionContext<TValue> context)
        {
            _formula = string.Empty;
            return this;
        }
    }
}
