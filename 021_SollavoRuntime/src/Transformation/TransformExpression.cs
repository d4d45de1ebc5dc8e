/*
 * Pairs one formula with an engine and runs it on demand. Execute re-evaluates the formula text on
 * every call and passes the result through DeepResolveToValueVisitor. If that result is
 * executable, it is called with all source values as arguments in their given order, and its
 * result is deep-resolved as well. Otherwise the source values are ignored.
 */
using System.Linq;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Formulas.Active.Evaluation;
using Sollavo.Runtime.Forms.Functions;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values;

namespace Sollavo.Runtime.Transformation
{
    public class TransformExpression : ITransformExpression
    {
        private readonly string _formula;
        private readonly EvaluationEngine _engine;

        public TransformExpression(string formula, EvaluationEngine engine)
        {
            _formula = formula;
            _engine = engine;
        }

        public RuntimeValue Execute(params RuntimeValue[] sourceValues)
        {
            var value = _engine.EvaluateFormula(_formula);
            value = RuntimeValue.FromRawValue(DeepResolveToValueVisitor<CalcValue>.Resolve(_engine, value.RawValue));

            // Check for executable rules, e.g. PressureInBar@("inHg")
            bool wasProxy;
            if (LambdaHelper.IsExecutableExpression(value.RawValue, out wasProxy))
            {
                var evaluator = new FormulaEvaluator<CalcValue>(_engine.ReferenceResolver);
                var result = LambdaHelper.CallLambda(evaluator, value.RawValue,
                    sourceValues.Select(sv => sv.RawValue).ToArray());
                var deepResolvedResult = DeepResolveToValueVisitor<CalcValue>.Resolve(_engine, result);
                return RuntimeValue.FromRawValue(deepResolvedResult);
            }

            return value;
        }
    }
}
