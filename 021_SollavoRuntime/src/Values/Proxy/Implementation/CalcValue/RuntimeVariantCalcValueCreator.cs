/*
 * Builds CalcValue variants for the runtime kinds. Errors, references and lambdas go to
 * CalcValue.ConstructCalcValue as they are, while the value for a reflected reference is first
 * wrapped in a ReflectedReference. The core value kinds come from the base CalcValueCreator.
 */
using Sollavo.Core.Values.Proxy;
using Sollavo.Core.Values.Proxy.Implementation;
using Sollavo.Core.Values.Proxy.Implementation.CalcValue;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Values.Proxy.Implementation.CalcValue
{
    public class RuntimeVariantCalcValueCreator : CalcValueCreator, IRuntimeValueCreator<Core.Values.Proxy.CalcValue>
    {
        public Core.Values.Proxy.CalcValue CreateValue(CalcValueError value)
        {
            return Core.Values.Proxy.CalcValue.ConstructCalcValue(value);
        }

        public Core.Values.Proxy.CalcValue CreateValue(IReference reference)
        {
            return Core.Values.Proxy.CalcValue.ConstructCalcValue(reference);
        }

        public Core.Values.Proxy.CalcValue CreateValue(RuntimeLambda<Core.Values.Proxy.CalcValue> value)
        {
            return Core.Values.Proxy.CalcValue.ConstructCalcValue(value);
        }

        public Core.Values.Proxy.CalcValue CreateReflectReference(Core.Values.Proxy.CalcValue innerReference)
        {
            // Unlike the byte-array creator, a CalcValue can hold a reference, so the inner value
            // is wrapped here rather than rejected.
            return Core.Values.Proxy.CalcValue.ConstructCalcValue(new ReflectedReference<Core.Values.Proxy.CalcValue>(innerReference));
        }
    }
}
