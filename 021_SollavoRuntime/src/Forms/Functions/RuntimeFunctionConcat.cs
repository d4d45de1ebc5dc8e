/*
 * Implements CONCAT as a curried text visitor that gathers text pieces into a list on the instance
 * and joins them. Call accepts 2 to 30 arguments. Implementation clears the list and returns this
 * same object, the curried Call feeds the arguments through it, and GetResult builds the joined
 * value. Because the list lives on the instance, two calls must not run on one object at the same
 * time. Duplicate copies the gathered pieces into a fresh instance.
 */
using System.Collections.Generic;
using Sollavo.Runtime.CalculationModel;
using Sollavo.Runtime.Descriptors;
using Sollavo.Runtime.Functions.Model;
using Sollavo.Runtime.Reference;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Forms.Functions.EvalVisitor;
using Sollavo.Runtime.Functions;

namespace Sollavo.Runtime.Forms.Functions
{
    [FunctionMetadata((int)RuntimeFunctionID.CONCAT)]
    public class RuntimeFunctionConcat<TValue>:
        CurriedVisitorResolvedText<IRuntimeValueContext<TValue>, TValue>,
        IRuntimeFunction<TValue> where TValue: class
    {
       
        public TValue Call(IRuntimeFunctionContext<TValue> context, int numberOfArguments, IList<TValue> arguments)
        {
            if (numberOfArguments < 2 || numberOfArguments > 30)
            {
                context.LogError("wrong number of arguments to function CONCAT");
                return RuntimeValueProxy<TValue>.RuntimeErrorInvalidValue;
            }

            return Implementation(context).Call(context, arguments, numberOfArguments).GetResult(context);

        }

        /// <summary>
        /// Holds the visited text pieces in visit order; Implementation empties it at the start of
        /// every call.
        /// </summary>
        private readonly List<string> _items = new List<string>();
        public override TValue GetResult(IRuntimeValueContext<TValue> context)
        {
                // Takes the last piece out of the list and passes it separately to
                // JoinWithDelimiter with the remaining pieces; for pieces "a", "b", "c" the list
                // becomes ["a", "b"] and t is "c".
                int p = _items.Count - 1;
                var t = _items[p];
                _items.RemoveAt(p);
                return RuntimeValueProxy<TValue>.Proxy.CreateValue(_items.JoinWithDelimiter(string.Empty, t, string.Empty, true));

        }

        public override ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> Duplicate()
        {
            var c = new RuntimeFunctionConcat<TValue>();
            c._items.AddRange(_items);
            return c;
        }

        public override ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> Visit(
            IRuntimeValueContext<TValue> context, string value)
        {
            _items.Add(value);
            return this;
        }

        public override ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> Visit(IRuntimeValueContext<TValue> context,
            IEnumerable<TValue> valueList)
        {
            // Each element goes back through the proxy's Accept with this visitor, so it is
            // dispatched to the matching Visit overload of this same instance.
            foreach (var item in valueList)
            {
                RuntimeValueProxy<TValue>.Proxy.Accept(context,item,this);
            }

            return this;
        }

        public ICurriedVisitor<IRuntimeValueContext<TValue>, TValue> Implementation(IRuntimeFunctionContext<TValue> context)
        {
            _items.Clear();
            return this;
        }
    }

}
