using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>
    /// This class implements the SEARCHB Excel runtime function.<br/>
    /// Locates one text string within a second text string, and returns the number of the starting position of
    /// the first text string from the first character of the second text string.<br/>
    /// https://support.office.com/en-us/article/SEARCHB-function-9466187E-0282-4A95-BAA3-FF6FD298E0BA
    /// </summary>
    /// <typeparam name="TValue">See IValue interface</typeparam>
    [FunctionMetadata(206)]
    public class RuntimeFunctionSearchb<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        /// <summary>
        ///     Executes the SEARCHB Excel function.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The result of the SEARCHB Excel function.</returns>
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // SEARCHB takes two or three arguments; the third, the start position, is optional.
            if ((numberOfArguments < 2) || (numberOfArguments > 3))
            {
                context.LogError("wrong number of arguments to function SEARCHB");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            // The actual count is forwarded so Implementation can tell whether the start argument
            // was given.
            return Implementation(context, numberOfArguments, arguments);
        }

        /// <summary>
        ///     Implementation of the SEARCHB Excel function. Locates one text string within a second text string, and
        ///     returns the number of the starting position of the first text string from the first character of the second
        ///     text string.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The likely outcome (double) of the SEARCHB operation.</returns>
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // The not-implemented error carries a message naming SEARCHB so the unfinished path
            // can be identified.
            return ValueProxy<TValue>.Create(
                EnhancedValue.Create(
                    RuntimeValueProxy<TValue>.RuntimeErrorNotImplemented,
                    ValueProxy<TValue>.Proxy.CreateValue("SEARCHB not implemented")));
        }
    }
}
