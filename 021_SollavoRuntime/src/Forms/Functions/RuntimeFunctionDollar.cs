/*
 * Implements DOLLAR as a curried visitor whose result is a text value built from its Value
 * property. The constructor wraps this instance in a CurryText visitor. Call accepts one or two
 * arguments. Implementation runs Init on that wrapper and returns it, the wrapper's Call takes the
 * arguments, and GetResult creates the value from Value. Duplicate copies only Value into a new
 * instance.
 */
using System.Collections.Generic;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Descriptors;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Forms.Functions.EvalVisitor;
using Sollavo.Runtime.Functions;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata((int)RuntimeFunctionID.DOLLAR)]
    public class RuntimeFunctionDollar<TValue>:
        CurriedVisitorResolvedValue<IRuntimeValueContext<TValue>, TValue>,
        IRuntimeFunction<TValue>, ICurriedVisitorWithValue<IRuntimeValueContext<TValue>,TValue,string>
        where TValue: class
    {
       
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments < 1 || numberOfArguments > 2)
            {
                context.LogError("wrong number of arguments to function DOLLAR");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return Implementation(context).Call(context, arguments, numberOfArguments).GetResult(context);
        }

        /// <summary>
        /// Created once per instance and reused on every call; Implementation calls Init on it
        /// before each use.
        /// </summary>
        private readonly ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> _visitor;
        public RuntimeFunctionDollar()
        {
            _visitor = new CurryText<IRuntimeValueContext<TValue>, TValue>(this);
        }


        /// <summary>
        /// Exposed through ICurriedVisitorWithValue with a string type and read by GetResult; it
        /// stays null unless something assigns it.
        /// </summary>
        public string Value { get; set; }

        public override TValue GetResult(IRuntimeValueContext<TValue> context)
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(Value);
        }

        public override ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> Duplicate()
        {
            // A new object builds its own CurryText wrapper in the constructor, so the copy shares
            // nothing with this instance except the Value string.
            return new RuntimeFunctionDollar<TValue>{Value = Value};
        }

        public ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> Implementation(
            IRuntimeFunctionContext<TValue> context)
        {
            _visitor.Init();
            return _visitor;
        }
    }

}
