/*
 * Represents a lambda whose body is built as a formula and then compiled for evaluation. Callers
 * fill in the formula through GetBuilder, then call BuildRuntimeFormula with a reference creator,
 * context id and function library. Only then can Call run, because RuntimeFormula stays null until
 * that build has happened.
 */
namespace Sollavo.Runtime.Values.Proxy
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Sollavo.Core.UniformId;
    using Sollavo.Core.Values.Proxy;
    using Sollavo.Runtime.Formulas;
    using Sollavo.Runtime.Formulas.Active;
    using Sollavo.Runtime.Formulas.Active.Evaluation;
    using Sollavo.Runtime.Formulas.Static;
    using Sollavo.Runtime.Formulas.Static.Implementation;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Reference;

    public class RuntimeLambda<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        private IRuntimeFormula<TValue> _runtimeFormula;

        private readonly BasicFormula<TValue> _formula = new BasicFormula<TValue>();

        /// <summary>
        /// The argument names are kept in order and are matched to call values by position.
        /// </summary>
        public RuntimeLambda(params string[] arguments)
        {
            Arguments = arguments;
        }

        public string[] Arguments { get; private set; }

        public bool IsMatchLambda { get; set; }

        public IFormula<TValue> Formula
        {
            get { return _formula; }
        }

        public IRuntimeFormula<TValue> RuntimeFormula
        {
            get { return _runtimeFormula; }
        }

        public IFormulaBuilder<TValue> GetBuilder()
        {
            return _formula;
        }

        /// <summary>
        /// Rebuilding replaces only the runtime formula and leaves the built formula unchanged.
        /// </summary>
        public void BuildRuntimeFormula(IReferenceCreator refCreator, IUniformId context, IRuntimeFunctionLibrary<TValue> functionLibrary)
        {
            var builder = new CalcContextFormulaBuilder<TValue>(refCreator, context, functionLibrary);
            Formula.Accept(builder);
            _runtimeFormula = builder.Formula;
        }

        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // Names and values are paired by position, cut to numberOfArguments and to the shorter
            // of the two lists. With names x and y and one argument, only x is bound.
            var callContext = new RuntimeLambdaCallContext<TValue>(
                context,
                Enumerable.Zip(
                    Arguments.Take(numberOfArguments),
                    arguments.Take(numberOfArguments),
                    (n, v) => new KeyValuePair<string, TValue>(n, v)));

            var evaluator = new FormulaEvaluator<TValue>(callContext);
            TValue result;
            evaluator.Evaluate(callContext, RuntimeFormula, ValueProxy<TValue>.EmptyValue, out result);

            // The result is visited again, with the call context and the result itself as state,
            // so the resolver can resolve what it handles against this call's bound arguments
            // before the value is returned.
            var resolver = new ResolveLambdaArgumentsVisitor<TValue>();
            var resolveState = Tuple.Create<ICanResolveReferences<TValue>, TValue>(callContext, result);
            result = RuntimeValueProxy<TValue>.Accept(resolveState, result, resolver);
            return result;
        }
    }
}
