using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Values.Proxy;
using System.Collections.Generic;
using Sollavo.Runtime.Values;
using Sollavo.Runtime.Forms.Values;

namespace Sollavo.Runtime.Forms.Functions
{
    /// <summary>
    /// This file implements the UPPER Excel runtime function.<br/>
    /// Allows to convert lowercase characters to uppercase.<br/>
    /// https://support.office.com/en-us/article/UPPER-function-c11f29b3-d1a3-4537-8df6-04d0049963d6
    /// </summary>
    /// <typeparam name="TValue">See IValue interface</typeparam>
    [FunctionMetadata(113)]
    public class RuntimeFunctionUpper<TValue> : EvalVisitor.CurriedVisitorSimpleTextFunc<IRuntimeValueContext<TValue>, TValue>, IRuntimeFunction<TValue>
        where TValue : class
    {
        /// <summary>
        ///     Executes the UPPER Excel function.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <param name="numberOfArguments">Number of arguments to the function.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>The result of the UPPER Excel function.</returns>
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments,
            IList<TValue> arguments)
        {
            if (numberOfArguments != 1)
            {
                context.LogError("wrong number of arguments to function UPPER");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            // The argument is visited with this instance, whose ProcessText upper-cases any text
            // found.
            return RuntimeValueProxy<TValue>.Accept(context, arguments[0], Implementation(context)).GetResult(context);
        }

        /// <summary>
        ///     Process Text. In this case, convert it to Upper Case.
        /// </summary>
        /// <param name="value">Value to process - in this case, Text.</param>
        /// <returns>Upper Cased value.</returns>
        public override string ProcessText(string value)
        {
            // Invariant culture keeps the result the same whatever the machine's locale.
            return value.ToUpperInvariant();
        }

        /// <summary>
        ///     Duplicates the RuntimeFunctionUpper object.
        /// </summary>
        /// <returns>A duplicated RuntimeFunctionUpper object.</returns>
        public override EvalVisitor.ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> Duplicate()
        {
            // Returns the same instance, not a copy, so every duplicate shares this object's
            // state.
            return this;
        }

        /// <summary>
        ///     The real implementation of the UPPER Excel function, but in this class
        ///     its work is implemented in ProcessText.
        /// </summary>
        /// <param name="context">Contextual parameter of the current execution.</param>
        /// <returns>The modified RuntimeFunctionUpper object.</returns>
        public EvalVisitor.ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> Implementation(
            IRuntimeFunctionContext<TValue> context)
        {
            // Init resets visitor state before each evaluation, since the same instance is reused
            // on every call.
            Init();
            return this;
        }
    }
}
