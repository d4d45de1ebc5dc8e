/*
 * Evaluates formula text against named pools of runtime values and resolves the references those
 * formulas contain back into the pools. Parsing goes through an EvaluationEngineParsingHost, which
 * calls back into CreateReferenceUniformId and CreateExplicitReferenceUniformId. Each name
 * therefore becomes a reference whose id is an entry under a pool id, under this engine's root id.
 * During evaluation the engine acts as the resolver: TryResolveToValue and TryResolveToEnumerable
 * split that id again and read the pool dictionaries. Subclasses choose, through DefaultPool,
 * which pool bare names land in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.ActiveModel;
using Sollavo.Runtime.Formulas;
using Sollavo.Runtime.Formulas.Active.Evaluation;
using Sollavo.Runtime.Forms.Functions;
using Sollavo.Runtime.Forms.Parser;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Models.Active.Implementation;
using Sollavo.Runtime.Parser;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Transformation
{
    public abstract partial class EvaluationEngine : 
        IReferenceValueResolver<CalcValue>, INavigableByUniformId, IHasUniformId, ISupportDelegatedUniformId,
        ICanResolveReferences<CalcValue>
    {
        /// <summary>
        /// Pool that bare names in formulas refer to, and where ApplyLambda looks up and caches
        /// lambdas; it must be non-null whenever such a name is parsed or a lambda is looked up by
        /// name.
        /// </summary>
        public abstract DataPoolWrapper DefaultPool { get; }

        /// <summary>
        /// Maps each pool name to its dictionary. Wrappers built by GetPool and GetChild hold the
        /// same dictionary object, so entries written through a wrapper are seen here.
        /// </summary>
        protected readonly IDictionary<string, IDictionary<string, RuntimeValue>> _dataPools = new Dictionary<string, IDictionary<string, RuntimeValue>>();
        private readonly IParsingHost _parsingHost;
        private readonly IRuntimeFunctionLibrary<CalcValue> _runtimeFunctionLibrary;
        private readonly IReferenceCreator _runtimeReferenceCreator;
        private readonly IAstParser _astParser;
        private readonly DelegatedUniformId _uniformId;
        /// <summary>
        /// Letters first, then letters, digits or underscores: "rate_2" matches and "2*x" does not.
        /// ApplyLambda uses it to tell a bare name from formula text.
        /// </summary>
        protected static readonly Regex IsSimpleIdentifier = new Regex(@"^[a-zA-Z]+[_a-zA-Z0-9]*$", RegexOptions.Compiled);

        protected EvaluationEngine()
        {
            // The parsing host is built last because it takes the function library, parser and
            // reference creator assigned just before it.
            _uniformId = new DelegatedUniformId(this);
            _astParser = new FormsAstParser();
            _runtimeFunctionLibrary = new LightFunctionLibrary<CalcValue>();
            _runtimeReferenceCreator = PortableReferenceCreator.Creator;
            _parsingHost = new EvaluationEngineParsingHost(this, this._runtimeFunctionLibrary, _astParser,
                _runtimeReferenceCreator);
        }

        IUniformId IHasUniformId.UniformId => _uniformId;

        INavigableByUniformId INavigableByUniformId.ParentNavigator => null;

        public IReferenceValueResolver<CalcValue> ReferenceResolver => this;

        /// <summary>
        /// Replaces any pool already stored under the name; wrappers made earlier keep the old
        /// dictionary.
        /// </summary>
        public void SetDataPool(string name, IDictionary<string, RuntimeValue> pool)
        {
            _dataPools[name] = pool;
        }

        public IDictionary<string, RuntimeValue> GetDataPool(string name)
        {
            IDictionary<string, RuntimeValue> dataPool;
            if (_dataPools.TryGetValue(name, out dataPool)) return dataPool;
            return null;
        }
        /// <summary>
        /// Unlike GetDataPool, which returns null for an unknown name, this adds an empty pool
        /// under that name and returns it.
        /// </summary>
        public IDictionary<string, RuntimeValue> GetOrCreateDataPool(string name)
        {
            IDictionary<string, RuntimeValue> dataPool;
            if (!_dataPools.TryGetValue(name, out dataPool))
            {
                dataPool = new Dictionary<string, RuntimeValue>();
                _dataPools[name] = dataPool;
            }
            return dataPool;
        }
        /// <summary>
        /// Returns null for a null or empty name. Otherwise it creates the pool if it is absent and
        /// returns a new wrapper around it on every call, parented to this engine's id.
        /// </summary>
        protected DataPoolWrapper GetPool(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            IDictionary<string, RuntimeValue> dataPool;
            if (!_dataPools.TryGetValue(name, out dataPool))
            {
                dataPool = new Dictionary<string, RuntimeValue>();
                _dataPools.Add(name, dataPool);
            }
            return new DataPoolWrapper(_uniformId, name, dataPool);
        }

        /// <summary>
        /// The engine's parsing host turns names in the formula into pool references; the raw
        /// result is then wrapped as a RuntimeValue.
        /// </summary>
        public RuntimeValue EvaluateFormula(string formula)
        {
            var value = Formula.ParseAndEvaluate(formula, _parsingHost, _runtimeFunctionLibrary, _runtimeReferenceCreator, this, this);
            return RuntimeValue.FromRawValue(value);
        }

        public RuntimeValue ApplyLambda(RuntimeValue value, RuntimeValue lambda)
        {
            var evaluator = new FormulaEvaluator<CalcValue>(this);
            var result = LambdaHelper.CallLambda<CalcValue>(evaluator, lambda.RawValue, value.RawValue);
            return RuntimeValue.FromRawValue(result);
        }
        /// <summary>
        /// lambdaOrName is first looked up as a DefaultPool entry. If it is absent, a bare
        /// identifier yields an invalid-reference error rather than being parsed. Anything else is
        /// evaluated as formula text, and a parse error is returned as such. With cacheFormula, the
        /// evaluated value is stored in DefaultPool under the formula text itself, so the next call
        /// with the same text finds it by lookup and skips parsing.
        /// </summary>
        public RuntimeValue ApplyLambda(RuntimeValue value, string lambdaOrName, bool cacheFormula)
        {
            var evaluator = new FormulaEvaluator<CalcValue>(this);
            RuntimeValue lambda;
            if (!DefaultPool.DataPool.TryGetValue(lambdaOrName, out lambda))
            {
                if (IsSimpleIdentifier.IsMatch(lambdaOrName))
                    return RuntimeValue.RuntimeErrorInvalidReference;
                lambda = EvaluateFormula(lambdaOrName);
                if (lambda.IsError && lambda.AsError == CalcValueError.ParseError)
                    return RuntimeValue.RuntimeErrorParseError;
                if (cacheFormula)
                    DefaultPool.DataPool[lambdaOrName] = lambda;
            }
            var result = LambdaHelper.CallLambda<CalcValue>(evaluator, lambda.RawValue, value.RawValue);
            return RuntimeValue.FromRawValue(result);
        }

        bool IReferenceValueResolver<CalcValue>.TryResolveToValue(IReference reference, out CalcValue result)
        {
            var parentId = reference.ReferenceUniformId.GetParentId(UniformId.SimpleContainerUniformIdAxis); // data pool axis
            // A reference without a pool parent, such as a lambda argument, cannot be resolved
            // here; nor a range, whose id is its pool's own (it only enumerates).
            if (parentId == null || reference.ReferenceType == ReferenceType.MatrixRange)
            {
                result = RuntimeValueProxy<CalcValue>.RuntimeErrorInvalidReference;
                return false;
            }

            // The parent segment holds the pool name and the reference's own segment holds the
            // entry name, so a parent "Source" with segment "Pressure" reads Source["Pressure"].
            // GetPool creates the pool if it does not exist yet.
            var poolName = parentId.Segment.GetValue<string>();
            var name = reference.ReferenceUniformId.Segment.GetValue<string>();
            var pool = GetPool(poolName);
            RuntimeValue value;
            if (pool.DataPool.TryGetValue(name, out value))
            {
                result = value.RawValue;
                return true;
            }

            // A missing entry still counts as resolved, so an unknown name evaluates to unset
            // instead of failing.
            result = ValueProxy<CalcValue>.UnsetValue;
            return true;
        }

        /// <summary>
        /// A range gives the pool entries named after its cells, row by row (a missing one is
        /// unset); a pool entry holds one value, so a reference to it enumerates as that value.
        /// </summary>
        bool IReferenceValueResolver<CalcValue>.TryResolveToEnumerable(IReference reference, out IEnumerable<CalcValue> result)
        {
            var range = reference as IMatrixRangeReference;
            if (range != null)
            {
                // A range id sits directly on the pool, so its own segment is the pool name.
                // ToList reads the cell values at once rather than when the caller enumerates.
                var pool = GetPool(range.ReferenceUniformId.Segment.GetValue<string>());
                result = range.Range.Cells.Select(cell =>
                {
                    RuntimeValue cellValue;
                    return pool.DataPool.TryGetValue(cell.ToString(false, false), out cellValue) ? cellValue.RawValue : ValueProxy<CalcValue>.UnsetValue;
                }).ToList();
                return true;
            }

            CalcValue value;
            if (((IReferenceValueResolver<CalcValue>)this).TryResolveToValue(reference, out value))
            {
                result = new[] { value };
                return true;
            }

            result = null;
            return false;
        }

        /// <summary>
        /// Only the data-pool axis is navigable. Unlike GetPool, this never creates a pool: an
        /// unknown name gives null, and any other axis throws.
        /// </summary>
        IHasUniformId INavigableByUniformId.GetChild(IUniformIdSegment segment)
        {
            switch (segment.Axis.AxisId)
            {
                case UniformIdAxis.SimpleContainerId: // data pool axis
                    var name = segment.GetValue<string>();
                    IDictionary<string, RuntimeValue> dataPool;
                    if (_dataPools.TryGetValue(name, out dataPool))
                    {
                        return new DataPoolWrapper(_uniformId, name, dataPool);
                    }
                    return null;
                default:
                    throw new InvalidOperationException("Invalid Axis");
            }
        }

        IUniformId ISupportDelegatedUniformId.GetUniformIdParent()
        {
            return null;
        }

        UniformIdAxis ISupportDelegatedUniformId.GetUniformIdAxis()
        {
            return UniformId.SimpleRootUniformIdAxis;
        }

        object ISupportDelegatedUniformId.GetUniformIdValue()
        {
            return "TransformationEngine";
        }

        IUniformId ISupportDelegatedUniformId.CreateChildId(IUniformIdSegment segment)
        {
            return _uniformId.CreatePortableId(segment);
        }

        /// <summary>
        /// context is not used here: a bare name always becomes an entry id under DefaultPool, on
        /// the simple data axis.
        /// </summary>
        public IUniformId CreateReferenceUniformId(INavigableByUniformId context, string name)
        {
            return DefaultPool.CreateChildId(
                new PortableIdSegment(UniformId.SimpleDataUniformIdAxis, name)
            );
        }
        /// <summary>
        /// Serves names qualified by a pool; a pool not yet known is created empty by GetPool.
        /// </summary>
        public IUniformId CreateExplicitReferenceUniformId(INavigableByUniformId context, string poolName, string name)
        {
            var pool = GetPool(poolName);
            return pool.CreateChildId(
                new PortableIdSegment(UniformId.SimpleDataUniformIdAxis, name)
            );
        }
    }
}
