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
    /// This file implements the RIGHTB Excel runtime function.<br/>
    /// Returns the last character or characters in a text string, based on the number of bytes you specify.<br/>
    /// https://support.office.com/en-us/article/RIGHTB-function-9203d2d2-7960-479b-84c6-1ea52b99640c
    /// </summary>
    /// <typeparam name="TValue">See IValue interface</typeparam>
    [FunctionMetadata(209)]
    public class RuntimeFunctionRightb<TValue> : IRuntimeFunction<TValue>
        where TValue : class
    {
        /// <summary>
        ///     Executes the RIGHTB Excel function.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The result of the RIGHTB Excel function.</returns>
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // RIGHTB accepts one or two arguments; the second, the byte count, is optional.
            if ((numberOfArguments < 1) || (numberOfArguments > 2))
            {
                context.LogError("wrong number of arguments to function RIGHTB");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            // The actual count is forwarded so the visitor knows whether the optional count
            // argument is present.
            return Implementation(context, numberOfArguments, arguments);
        }

        /// <summary>
        ///     All the visiting code is shared between RIGHTB that takes and LEFTB that takes.
        /// </summary>
        private readonly Sollavo.Runtime.Forms.Functions.EvalVisitor.ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> _visitor;

        /// <summary>
        ///     Initializes the RIGHTB constructor.
        /// </summary>
        public RuntimeFunctionRightb()
        {
            // The same CurryText and CurriedVisitorFuncRight chain as RIGHT is built here, so
            // RIGHTB takes the same path as RIGHT.
            _visitor = new Sollavo.Runtime.Forms.Functions.EvalVisitor.CurryText<IRuntimeValueContext<TValue>, TValue>(new Sollavo.Runtime.Forms.Functions.EvalVisitor.CurriedVisitorFuncRight<IRuntimeValueContext<TValue>, TValue>());
        }

        /// <summary>
        ///     Implementation of the RIGHTB Excel function. Allows to return the rightmost character
        ///     or characters in a text string, based on the number of characters you specify.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The likely outcome (double) of RIGHTB operation.</returns>
        public TValue Implementation(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            // Init resets the visitor before each call so state from an earlier evaluation does
            // not carry over.
            _visitor.Init();
            // GetResult turns the visitor's final state into the returned value.
            return _visitor.Call(context, arguments, numberOfArguments).GetResult(context);
        }
    }
}
