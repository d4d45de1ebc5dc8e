using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>
    /// This class implements the SUBSTITUTE Excel runtime function.<br/>
    /// Allows to substitute new text for old text in a text string.<br/>
    /// https://support.office.com/en-us/article/SUBSTITUTE-function-6434944e-a904-4336-a9b0-1e58df3bc332
    /// </summary>
    /// <typeparam name="TValue">See IValue interface</typeparam>
    [FunctionMetadata(120)]
    public class RuntimeFunctionSubstitute<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        /// <summary>
        ///     Executes the SUBSTITUTE Excel function.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The result of the SUBSTITUTE Excel function.</returns>
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // SUBSTITUTE takes three or four arguments; the fourth is optional.
            if ((numberOfArguments < 3) || (numberOfArguments > 4))
            {
                context.LogError("wrong number of arguments to function SUBSTITUTE");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            // The actual count is forwarded so Implementation can tell whether the optional
            // argument was given.
            return Implementation(context, numberOfArguments, arguments);
        }

        /// <summary>
        ///     Implementation of the SUBSTITUTE Excel function. Allows to substitute new text for old text in a text string.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The likely outcome (double) of SUBSTITUTE operation.</returns>
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // The not-implemented error carries a message naming SUBSTITUTE.
            return ValueProxy<TValue>.Create(
                EnhancedValue.Create(
                    RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                    ValueProxy<TValue>.Proxy.CreateValue("SUBSTITUTE not implemented")));
        }
    }
}
