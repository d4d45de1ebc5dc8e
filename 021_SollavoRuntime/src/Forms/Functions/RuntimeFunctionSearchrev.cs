using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>
    /// This class implements the SEARCHREV Excel runtime function.<br/>
    /// Searches a text string from the end to the start (from right to left) and returns the number of the character
    /// at which a specific character or text string is first found<br/>
    /// https://support.office.com/en-us/article/SEARCHREV-function-cd029a63-a32b-480f-b8c1-b7bc44fa6f34
    /// </summary>
    /// <typeparam name="TValue">See IValue interface</typeparam>
    [FunctionMetadata(362)]
    public class RuntimeFunctionSearchrev<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        /// <summary>
        ///     Executes the SEARCHREV Excel function.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The result of the SEARCHREV Excel function.</returns>
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // SEARCHREV takes two or three arguments; the third is optional.
            if ((numberOfArguments < 2) || (numberOfArguments > 3))
            {
                context.LogError("wrong number of arguments to function SEARCHREV");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            // The actual count is forwarded so Implementation can tell whether the optional
            // argument was given.
            return Implementation(context, numberOfArguments, arguments);
        }

        /// <summary>
        ///     Implementation of the SEARCHREV Excel function. Searches a text string from the end to the
        ///     start (from right to left) and returns the number of the character at which a specific character or text
        ///     string is first found.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The likely outcome (double) of the SEARCHREV operation.</returns>
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // The not-implemented error carries a message naming SEARCHREV so the unfinished path
            // can be identified.
            return ValueProxy<TValue>.Create(
                EnhancedValue.Create(
                    RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                    ValueProxy<TValue>.Proxy.CreateValue("SEARCHREV not implemented")));
        }
    }
}
