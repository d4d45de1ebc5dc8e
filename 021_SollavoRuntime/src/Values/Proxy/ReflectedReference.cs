/*
 * Wraps one inner value of any type, fixed at construction, and prints as "Reflected(" + inner +
 * ")"; a null inner value prints as "Reflected()".
 */
namespace Sollavo.Runtime.Values.Proxy
{
    public class ReflectedReference<TValue>
    {
        private readonly TValue _innerReference;

        public ReflectedReference(TValue innerReference)
        {
            _innerReference = innerReference;
        }

        public TValue InnerReference
        {
            get { return _innerReference; }
        }

        public override string ToString()
        {
            return "Reflected(" + _innerReference + ")";
        }
    }
}
