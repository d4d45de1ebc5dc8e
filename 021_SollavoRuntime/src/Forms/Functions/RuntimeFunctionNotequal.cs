/*
 * Tests two arguments for inequality by negating the value proxy's equality check. It returns a
 * boolean value, or the invalid-value error when the count is wrong.
 */
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata(1010)]
    public class RuntimeFunctionNotequal<TValue> :
        IRuntimeFunction<TValue>
        where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            bool gotError = false;

            if( numberOfArguments != 2 )
            {
                context.LogError("wrong number of arguments to function NotEqual");
                // Unlike the numeric comparisons, a wrong count returns at once, so no argument is
                // resolved.
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            bool result = this.Implementation(context, ref gotError, arguments[0], arguments[1]);
            if (gotError)
            {
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return context.CreateValue(result);
        }

        public bool Implementation(IRuntimeFunctionContext<TValue> context, ref bool gotError, TValue Left, TValue Right)
        {
            // Equality is decided by IsEqualTo on the raw values, with no conversion to double.
            // How values of different kinds compare depends on the proxy.
            return !RuntimeValueProxy<TValue>.Proxy.IsEqualTo(Left, Right);
        }
    }
}
