/*
 * Adds two arguments by having the function act as its own curried visitor. Call checks for
 * exactly two arguments, and Implementation calls Init and hands back the CurryDouble wrapper
 * built around this instance. That wrapper feeds each argument, resolved to a double, into Visit,
 * and GetResult wraps the running total held in Value.
 */
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;
using Sollavo.Core;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Forms.Functions.EvalVisitor;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>Implementation of FunctionAdd.</summary>
    [FunctionMetadata(1000)]
    public class RuntimeFunctionAdd<TValue>: CurriedVisitorResolvedDouble<IRuntimeValueContext<TValue>, TValue>, IRuntimeFunction<TValue>, ICurriedVisitorWithValue<IRuntimeValueContext<TValue>, TValue, double>, IValue<double>
        where TValue: class
    {
        /// <summary>
        /// Built once per instance around this object, so every Call reuses the same wrapper and
        /// the same Value.
        /// </summary>
        private readonly CurryDouble<IRuntimeValueContext<TValue>,TValue> _visitor;

        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
               if (numberOfArguments != 2)
            {
                context.LogError("wrong number of arguments to function Add");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context).Call(context, arguments, numberOfArguments).GetResult(context);

        }


        public RuntimeFunctionAdd()
        {
            _visitor = new CurryDouble<IRuntimeValueContext<TValue>, TValue>(this);
        }
           
        /// <summary>
        /// Each resolved double is added to Value. With Value at 0, visiting 2 and then 3 leaves 5.
        /// </summary>
        public override ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> Visit(IRuntimeValueContext<TValue> context, double value)
        {
            Value += value;
            return this;
        }

        public override TValue GetResult(IRuntimeValueContext<TValue> context)
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(Value);
        }

        public override ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> Duplicate()
        {
            // The copy starts from the same partial sum and accumulates on its own from there.
            return new RuntimeFunctionAdd<TValue>(){Value=Value};
        }

        public override ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> Visit(IRuntimeValueContext<TValue> context, CalcValueError value)
        {
            // Every error kind is reported as InvalidValue.
            return base.Visit(context, CalcValueError.InvalidValue);
        }

        public double Value { get; set; }

        public ICurriedVisitor<IRuntimeValueContext<TValue>, TValue>  Implementation(IRuntimeFunctionContext<TValue> context)
        {
            Init();
            return _visitor;
        }
    }
}
