/*
 * Maps values from a source pool into a destination pool by rule formulas. SetContext names the
 * two pools and must come before either Execute method. The Execute methods bind the pools and so
 * also set DefaultPool, which means bare names in rule formulas read the source pool. Each rule
 * line has the form identifier=formula. Its value is written under that identifier, or, when the
 * value is executable, the result of calling it on the source value of the same identifier.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.ActiveModel;
using Sollavo.Runtime.Formulas.Active.Evaluation;
using Sollavo.Runtime.Forms.Functions;
using Sollavo.Runtime.Forms.Parser;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Models.Active.Implementation;
using Sollavo.Runtime.Parser;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values;

namespace Sollavo.Runtime.Transformation
{
	public class TransformationEngine : EvaluationEngine
    {
        /// <summary>
        /// Splits a rule line into an optional identifier or "*" and the rest from the first '='
        /// on, keeping the '=': " Out =Src*2" gives "Out" and "=Src*2". A line without '=' does not
        /// match and is skipped.
        /// </summary>
        protected static readonly Regex IsNamedFunction = new Regex(@"^\s*(\*|(?:[a-zA-Z_][A-zA-Z0-9]*))?" +
                                                             @"\s*(=.*)$", RegexOptions.Compiled);
        private string _sourcePoolName;
        private string _destinationPoolName;
        private readonly DataPoolWrapper _rulesPool;
        private DataPoolWrapper _destinationPool;
        private DataPoolWrapper _sourcePool;

		public TransformationEngine()
        {
            // _rulesPool keeps the dictionary created here; replacing "Rules" later through
            // SetDataPool would leave this wrapper on the old one.
            _dataPools["Rules"] = new Dictionary<string, RuntimeValue>();
            _rulesPool = GetPool("Rules");
        }

        /// <summary>
        /// Only records the names and makes sure both pools exist; the wrappers, and with them
        /// DefaultPool, are bound by the Execute methods.
        /// </summary>
        public void SetContext(string sourcePool, string destinationPool)
        {
            _destinationPoolName = destinationPool;
            _sourcePoolName = sourcePool;
            GetOrCreateDataPool(_sourcePoolName);
            GetOrCreateDataPool(_destinationPoolName);
        }

        /// <summary>
        /// The formula is evaluated once and its value stored; an unset result returns false and
        /// leaves Rules unchanged.
        /// </summary>
        public bool DefineRule(string name, string formula)
        {
            var value = EvaluateFormula(formula);
            if (value.IsUnset) return false;
            _rulesPool.DataPool[name] = value;
            return true;
        }

        /// <summary>
        /// Lines run in the given order, each writing under its own identifier, so a later line can
        /// read by qualified name what earlier lines wrote.
        /// </summary>
        public bool ExecuteRules(IEnumerable<string> rules)
        {
            _destinationPool = GetPool(_destinationPoolName);
            _sourcePool = GetPool(_sourcePoolName);

            foreach (var namedFunction in rules)
            {
                var m = IsNamedFunction.Match(namedFunction);
                if (!m.Success) continue;
                var identifier = m.Groups[1].Value;
                var formula = m.Groups[2].Value;
                if (!ExecuteRule(identifier, formula))
                    return false;
            }
            return true;
        }

        public bool ExecuteRulesOnAllValues(IEnumerable<string> rules)
        {
            _destinationPool = GetPool(_destinationPoolName);
            _sourcePool = GetPool(_sourcePoolName);
 
            // For rules ["T=f", "*=g", "T=h"] and source keys T and P, T runs f then h, and P runs
            // g. Rules whose identifier is not a source key never run.
            var identifierRuleMap = new Dictionary<string, IList<string>>();
            var starRuleList = new List<string>();
            identifierRuleMap["*"] = starRuleList;
            foreach (var namedFunction in rules)
            {
                var m = IsNamedFunction.Match(namedFunction);
                if (!m.Success) continue;
                var macroIdentifier = m.Groups[1].Value;
                var ruleFormula = m.Groups[2].Value;
                IList<string> ruleList;
                if (!identifierRuleMap.TryGetValue(macroIdentifier, out ruleList))
                {
                    ruleList = new List<string>();
                    identifierRuleMap[macroIdentifier] = ruleList;
                }

                ruleList.Add(ruleFormula);
            }
            
            // We add all values (i.e. identifiers in source pool) to override any
            // ruleList mappings to the starRuleList (for '*', least specific rule)
            var allSourceValues = _sourcePool.DataPool.ToList();
            // The loop walks a snapshot of the source pool. Evaluating a rule can write into that
            // pool, for example when ApplyLambda caches into DefaultPool, or when source and
            // destination name the same pool.
            foreach (var kvp in allSourceValues)
            {
                IList<string> ruleList;
                if (!identifierRuleMap.TryGetValue(kvp.Key, out ruleList))
                {
                    ruleList = starRuleList;
                }

                // Evaluate all rules for this key. The sequence (instead of overriding)
                // allows to conditionally execute a rule.
                foreach (var formula in ruleList)
                {
                    if (!ExecuteRule(kvp.Key, formula))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// When the value is executable but the source pool has no entry for the identifier, the
        /// result is unset and nothing is written.
        /// </summary>
        private bool ExecuteRule(string identifier, string formula)
        {
            var value = EvaluateFormula(formula);
            value = RuntimeValue.FromRawValue(DeepResolveToValueVisitor<CalcValue>.Resolve(this, value.RawValue));
            
            // Check for executable rules, e.g. PressureInBar@("inHg")
            bool wasProxy;
            if (LambdaHelper.IsExecutableExpression(value.RawValue, out wasProxy))
            {
                RuntimeValue inputValue;
                if (_sourcePool.DataPool.TryGetValue(identifier, out inputValue))
                {
                    var evaluator = new FormulaEvaluator<CalcValue>(ReferenceResolver);
                    var result = LambdaHelper.CallLambda(evaluator, value.RawValue, inputValue.RawValue);
                    var deepResolvedResult = DeepResolveToValueVisitor<CalcValue>.Resolve(this, result);
                    value = RuntimeValue.FromRawValue(deepResolvedResult);                    
                }
                else
                {
                    value = RuntimeValue.FromRawValue(ValueProxy<CalcValue>.UnsetValue);                    
                }
            }

            if (!value.IsUnset)
            {
                // We do some special handling with rules - namely that they can
                // create targets in rules pool as well as destination pool
                if (identifier.StartsWith("_"))
                    _rulesPool.DataPool[identifier] = value;
                else
                    _destinationPool.DataPool[identifier] = value;
            }

            return true;
        }
        /// <summary>
        /// Bare names read the source pool; this is null until an Execute method has run.
        /// </summary>
        public override DataPoolWrapper DefaultPool => _sourcePool;
    }
}
