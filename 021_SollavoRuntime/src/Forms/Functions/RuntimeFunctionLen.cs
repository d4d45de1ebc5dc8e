/*
 * Implements LEN as its own visitor. Call checks for exactly one argument, Implementation resets
 * the instance, and the argument is dispatched to the matching Visit overload. The resulting
 * visitor returns a number. Visiting a string records its length in _length, which GetResult wraps
 * as a value.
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
    [FunctionMetadata(32)]
    public class RuntimeFunctionLen<TValue> : CurriedVisitorResolvedText<IRuntimeValueContext<TValue>, TValue>, IRuntimeFunction<TValue>
        where TValue : class
    {
        /// <summary>
        /// Per-instance state holding the length recorded by the last visited string.
        /// </summary>
        private int _length;

        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function LEN");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            var arg1 = arguments[0];
            var impl = Implementation(context);
            var result = RuntimeValueProxy<TValue>.Accept(context, arg1, impl);
            return result.GetResult(context);
        }

        public override ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> Visit(IRuntimeValueContext<TValue> context, string value)
        {
            // Counts UTF-16 code units, so "hello" gives 5 while a character outside the basic
            // plane counts as 2.
            _length = value.Length;
            return this;
        }

        public override TValue GetResult(IRuntimeValueContext<TValue> context)
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(_length);
        }

        public override ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> Duplicate()
        {
            // Copies the recorded length into a fresh instance, so the copy can be used
            // independently of this one.
            return new RuntimeFunctionLen<TValue>
            {
                _length = _length
            };
        }

        public ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> Implementation(IRuntimeFunctionContext<TValue> context)
        {
            Init();
            return this;
        }
    }
}
