using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>
    /// This class implements the TEXT Excel runtime function.<br/>
    /// Converts a value into text, given a specified number format.<br/>
    /// https://support.office.com/en-us/article/TEXT-function-20d5ac4d-7b94-49fd-bb38-93d29371225c
    /// </summary>
    /// <typeparam name="TValue">See IValue interface</typeparam>
    [FunctionMetadata(48)]
    public class RuntimeFunctionText<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        /// <summary>
        ///     Executes the TEXT Excel function.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The result of the TEXT Excel function.</returns>
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // TEXT takes exactly two arguments, the value and the format text; any other count is
            // logged and rejected.
            if (numberOfArguments != 2)
            {
                context.LogError("wrong number of arguments to function TEXT");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            // Both arguments are passed unresolved to Implementation.
            return Implementation(context, arguments[0], arguments[1]);
        }

        /// <summary>
        ///     Implementation of the TEXT Excel function. Allows to converts a value into text,
        ///     given a specified number format.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="number">Is a numeric value, a formula that evaluates to a numeric value, or a reference to a cell containing a numeric value that you want to convert.</param>
        /// <param name="format">
        ///     Is a numeric format in text form that you want to use, such as "mm/dd/yy" or "#,##0.00".
        /// </param>
        /// <returns>The likely outcome (double) of TEXT operation.</returns>
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, TValue number, TValue format)
        {
            // The not-implemented error carries a message naming TEXT.
            return ValueProxy<TValue>.Create(
                EnhancedValue.Create(
                    RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                    ValueProxy<TValue>.Proxy.CreateValue("TEXT not implemented")));
        }
    }
}
