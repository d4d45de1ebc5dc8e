/*
 * Context in which a lambda body is evaluated. It wraps the calling function context, forwards
 * navigation and the uniform id to that context's FunctionContext, and serves as its own reference
 * resolver. Simple references on the argument axis are looked up by name among the bound
 * arguments, ignoring case. Any other reference, or a name with no matching argument, falls back
 * to the inner context's resolver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Reference
{
    public class RuntimeLambdaCallContext<TValue> : INavigableByUniformId, IHasUniformId,
        IRuntimeFunctionContext<TValue>, IRuntimeValueContext<TValue>, ICanResolveReferences<TValue>, IReferenceValueResolver<TValue>
        where TValue : class
    {
        private readonly IRuntimeFunctionContext<TValue> _innerContext;
        /// <summary>
        /// Name-value pairs for the lambda's arguments. They are enumerated on each lookup, and
        /// when names repeat the first match wins.
        /// </summary>
        private IEnumerable<KeyValuePair<string, TValue>> _arguments;

        public RuntimeLambdaCallContext(IRuntimeFunctionContext<TValue> innerContext,
            IEnumerable<KeyValuePair<string, TValue>> arguments)
        {
            _innerContext = innerContext;
            _arguments = arguments;
        }

        INavigableByUniformId INavigableByUniformId.ParentNavigator => _innerContext.FunctionContext.ParentNavigator;

        IHasUniformId INavigableByUniformId.GetChild(IUniformIdSegment segment) => _innerContext.FunctionContext.GetChild(segment);

        IUniformId IHasUniformId.UniformId => _innerContext.FunctionContext.UniformId;
        
        IReferenceValueResolver<TValue> ICanResolveReferences<TValue>.ReferenceResolver => this;

        /// <summary>
        /// Code that asks for the function context gets this wrapper rather than the caller's
        /// context.
        /// </summary>
        INavigableByUniformId IRuntimeValueContext<TValue>.FunctionContext => this;

        /// <summary>
        /// A lambda call has no previous formula value, so it reports the runtime empty value.
        /// </summary>
        TValue IRuntimeFunctionContext<TValue>.PriorFormulaValue => RuntimeValueProxy<TValue>.EmptyValue;

        bool IReferenceValueResolver<TValue>.TryResolveToValue(IReference reference, out TValue result)
        {
            if (reference.ReferenceType == ReferenceType.Simple)
            {
                var axis = reference.ReferenceUniformId.Segment.Axis;
                if (axis == UniformId.ArgumentUniformIdAxis)
                {
                    var argName = reference.ReferenceUniformId.Segment.Value.ToString();
                    // For a missing name, FirstOrDefault yields a default pair whose Value is
                    // null, which sends the lookup to the fallback below. For example, an argument
                    // named X matches a reference to x.
                    result = _arguments.FirstOrDefault(k => k.Key.Equals(argName, StringComparison.OrdinalIgnoreCase)).Value;
                    if (result != null)
                    {
                        // The argument's value is passed through the inner context's
                        // DeepResolveToValue before it is returned.
                        result = _innerContext.DeepResolveToValue(result);
                        return true;
                    }
                }
            }
            return _innerContext.ReferenceResolver.TryResolveToValue(reference, out result);
        }

        bool IReferenceValueResolver<TValue>.TryResolveToEnumerable(IReference reference, out IEnumerable<TValue> result)
        {
            if (reference.ReferenceType == ReferenceType.Simple)
            {
                var axis = reference.ReferenceUniformId.Segment.Axis;
                if (axis == UniformId.ArgumentUniformIdAxis)
                {
                    var argName = reference.ReferenceUniformId.Segment.Value.ToString();
                    var resolveResult = _arguments.FirstOrDefault(k => k.Key.Equals(argName, StringComparison.OrdinalIgnoreCase)).Value;
                    if (resolveResult != null)
                    {
                        // Unlike the value path, a found argument that cannot become an enumerable
                        // returns false here and does not try the inner resolver.
                        var enumerableResult = _innerContext.ResolveToEnumerable(resolveResult);
                        if (enumerableResult.IsSuccess)
                        {
                            result = enumerableResult.Value;
                            return true;
                        }

                        result = null;
                        return false;
                    }
                }
            }
            return _innerContext.ReferenceResolver.TryResolveToEnumerable(reference, out result);
        }
    }
}
