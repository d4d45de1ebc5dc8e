/*
 * LENB inherits LEN unchanged and returns the same UTF-16 length for the same argument.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Forms.Functions.EvalVisitor;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(211)]
    public class RuntimeFunctionLenb<TValue> : RuntimeFunctionLen<TValue>, IRuntimeFunction<TValue>
        where TValue : class
    {
    }
}
