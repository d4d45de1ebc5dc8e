using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;
using Sollavo.Runtime.Values;
using Sollavo.Runtime.Forms.Values;
using Sollavo.Runtime.Forms.Functions.EvalVisitor;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>
    /// This file implements the RIGHT Excel runtime function.<br/>
    /// Allows to return the rightmost character or characters in a text string,
    /// based on the number of characters you specify. <br/>
    /// https://support.office.com/en-us/article/RIGHT-function-240267ee-9afa-4639-af08-0f1d91039ca0
    /// </summary>
    /// <typeparam name="TValue">See IValue interface</typeparam>
    [FunctionMetadata(116)]
    public class RuntimeFunctionRight<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        /// <summary>
        ///     Executes the RIGHT Excel function.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The result of the RIGHT Excel function.</returns>
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // RIGHT accepts one or two arguments; the second, the character count, is optional.
            if ((numberOfArguments < 1) || (numberOfArguments > 2))
            {
                context.LogError("wrong number of arguments to function RIGHT");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            // The actual count is forwarded so the visitor knows whether the optional count
            // argument is present.
            return Implementation(context, numberOfArguments, arguments);
        }

        /// <summary>
        ///     All the visiting code is shared between RIGHT that takes and LEFT that takes.
        /// </summary>
        private readonly Sollavo.Runtime.Forms.Functions.EvalVisitor.ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> _visitor;

        /// <summary>
        ///     Initializes the RIGHT constructor.
        /// </summary>
        public RuntimeFunctionRight()
        {
            // The visitor chain is built once per instance: CurryText resolves the text argument
            // and CurriedVisitorFuncRight does the extraction.
            _visitor = new Sollavo.Runtime.Forms.Functions.EvalVisitor.CurryText<IRuntimeValueContext<TValue>, TValue>(new Sollavo.Runtime.Forms.Functions.EvalVisitor.CurriedVisitorFuncRight<IRuntimeValueContext<TValue>, TValue>());
        }

        /// <summary>
        ///     Implementation of the RIGHT Excel function. Allows to return the rightmost character
        ///     or characters in a text string, based on the number of characters you specify.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The likely outcome (double) of RIGHT operation.</returns>
        public TValue Implementation(IRuntimeFunctionContext<TValue> context,
            int numberOfArguments, IList<TValue> arguments)
        {
            // Init resets the shared visitor before each call so state from a previous evaluation
            // does not carry over.
            _visitor.Init();
            // The visitor walks the arguments and GetResult turns its final state into the
            // returned value.
            return _visitor.Call(context, arguments, numberOfArguments).GetResult(context);
        }
    }
}
