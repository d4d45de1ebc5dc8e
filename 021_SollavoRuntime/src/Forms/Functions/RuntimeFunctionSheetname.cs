using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>
    /// This class implements the SHEETNAME Excel runtime function.<br/>
    /// Returns the name of the active worksheet where the SHEETNAME function occurs.
    /// </summary>
    /// <typeparam name="TValue">See IValue interface</typeparam>
    [FunctionMetadata(451)]
    public class RuntimeFunctionSheetname<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        /// <summary>
        ///     Executes the SHEETNAME Excel function.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The result of the SHEETNAME Excel function.</returns>
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // SHEETNAME takes no arguments; any argument at all is logged and rejected.
            if (numberOfArguments != 0)
            {
                context.LogError("wrong number of arguments to function SHEETNAME");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return Implementation(context);
        }

        /// <summary>
        ///     Implementation of the SHEETNAME Excel function.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <returns>The likely outcome (string) of the SHEETNAME operation.</returns>
        public TValue Implementation(IRuntimeFunctionContext<TValue> context)
        {
            // The not-implemented error carries a message naming SHEETNAME.
            return ValueProxy<TValue>.Create(
                EnhancedValue.Create(
                    RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                    ValueProxy<TValue>.Proxy.CreateValue("SHEETNAME not implemented")));
        }
    }
}
