/*
 * Sets up the shared constant values of ValueProxy<TValue> from a traits type once, then serves
 * three of them back through instance methods.
 */
namespace Sollavo.Core.Values.Proxy
{
    public class ValueCreatorBase<TValue, TTraits> 
        where TTraits : IValueCreatorTraits<TValue>, new()
    {
        static ValueCreatorBase()
        {
            // When TTraits is a value type, its default instance is non-null and is used directly;
            // for a class, default is null, so a new instance is created through the new()
            // constraint.
            TTraits t = default(TTraits) != null ? default(TTraits) : new TTraits();
            ValueProxy<TValue>.InitEmptyString(t.CreateEmptyString());
            ValueProxy<TValue>.InitEmptyValue(t.CreateEmptyValue());
            ValueProxy<TValue>.InitUnsetValue(t.CreateUnsetValue());
            ValueProxy<TValue>.InitSentinalValue(t.CreateSentinalValue());
            ValueProxy<TValue>.InitTrue(t.CreateTrueValue());
            ValueProxy<TValue>.InitFalse(t.CreateFalseValue());
            ValueProxy<TValue>.InitDoubleZero(t.CreateDoubleZeroValue());
            ValueProxy<TValue>.InitIntegerZero(t.CreateIntegerZeroValue());
        }

        public TValue CreateEmptyValue()
        {
            return ValueProxy<TValue>.EmptyValue;
        }

        public TValue CreateUnsetValue()
        {
            return ValueProxy<TValue>.UnsetValue;
        }

        public TValue CreateSentinalValue()
        {
            return ValueProxy<TValue>.SentinalValue;
        }
    }
}
