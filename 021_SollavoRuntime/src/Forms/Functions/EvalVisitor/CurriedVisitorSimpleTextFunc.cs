/*
 * Base for text functions that map one string to another. Init clears the stored text, visiting a
 * string stores ProcessText's output, and GetResult wraps the stored text as a runtime value.
 */
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Values.Proxy;

namespace Sollavo.Runtime.Forms.Functions.EvalVisitor
{
    public abstract class CurriedVisitorSimpleTextFunc<TContext, TValue> : CurriedVisitorResolvedText<TContext, TValue>
        where TContext : IRuntimeValueContext<TValue>
        where TValue : class
    {
        private string _text;

        public abstract string ProcessText(string value);

        public override void Init()
        {
            // If no string is ever visited after Init, GetResult yields an empty-string value.
            _text = string.Empty;
        }

        public override ICurriedVisitor<TContext, TValue> Visit(TContext context, string value)
        {
            _text = ProcessText(value);
            return this;
        }

        public override TValue GetResult(TContext context)
        {
            return RuntimeValueProxy<TValue>.Proxy.CreateValue(_text);
        }
    }
}
