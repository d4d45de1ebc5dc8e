/*
 * Applies index values to a value in an indexing expression. Call accepts one to thirty arguments.
 * Implementation treats the first argument as the value being indexed and the rest as indexes, and
 * lets LambdaHelper.CallIndexer produce the result.
 */
using System.Linq;
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    using Sollavo.Runtime.CalculationModel;
    using Sollavo.Runtime.Functions;
    using Sollavo.Runtime.Functions.Model;
    using Sollavo.Runtime.Reference;
    using Sollavo.Runtime.Values.Proxy;
    using System.Collections.Generic;

    [FunctionMetadata(1024)]
    public class RuntimeFunctionIndexer<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments < 1 || numberOfArguments > 30)
            {
                context.LogError("wrong number of arguments to function INDEXER");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            // The indexed value is only shallow-resolved, while each index is deep-resolved to a
            // final value.
            var value = context.ShallowResolveToValue(arguments[0]);
            // With a single argument this sequence is empty. Select is lazy, so the deep resolves
            // run only when CallIndexer enumerates the indexes, and they run again on each
            // enumeration.
            var indexes = arguments.Skip(1).Select(v => context.DeepResolveToValue(v));
            return LambdaHelper.CallIndexer(context, value, indexes);
        }
    }
}
