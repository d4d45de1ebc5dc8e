/*
 * Exposes GRAPHIC to the runtime. Call checks that one to seven arguments arrived and forwards the
 * count and raw list to Implementation. Implementation answers with an error value combining
 * RuntimeErrorNotImplemented with a message naming GRAPHIC.
 */
namespace Sollavo.Runtime.Forms.Functions
{
    using CalculationModel;
    using Core.Values;
    using Core.Values.Proxy;
    using Runtime.Functions;
    using Runtime.Functions.Model;
    using Reference;
    using Sollavo.Runtime.Values.Proxy;

    [FunctionMetadata(517)]
    public class RuntimeFunctionGraphic<TValue> : IRuntimeFunction<TValue> where TValue : class
    {
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, System.Collections.Generic.IList<TValue> arguments)
        {
            // The bounds are inclusive. For example, 1 and 7 arguments pass, while 0 or 8 log the
            // error and return the invalid-value error without calling Implementation.
            if (numberOfArguments < 1 || numberOfArguments > 7)
            {
                context.LogError("wrong number of arguments to function GRAPHIC");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }
            return this.Implementation(context, numberOfArguments, arguments);
        }

        public TValue Implementation(
            IRuntimeFunctionContext<TValue> context,
            int numberOfArguments,
            System.Collections.Generic.IList<TValue> arguments)
        {
            // The error code and a text value are wrapped together, so the returned error also
            // carries a readable message.
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(
					EnhancedValue.Create(RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
						ValueProxy<TValue>.Proxy.CreateValue("GRAPHIC not implemented")));
        }
    }
}
