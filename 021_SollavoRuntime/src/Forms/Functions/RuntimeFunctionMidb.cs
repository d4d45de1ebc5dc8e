/*
 * MIDB inherits MID unchanged, so it slices characters exactly as MID does.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Forms.Functions.EvalVisitor;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(210)]
    public class RuntimeFunctionMidb<TValue> : RuntimeFunctionMid<TValue>, IRuntimeFunction<TValue>
        where TValue : class
    {
    }
}
