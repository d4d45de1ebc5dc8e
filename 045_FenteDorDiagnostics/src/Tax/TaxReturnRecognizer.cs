/*
 * Base for return recognizers: the two-argument Recognize forwards to the abstract three-argument
 * one with a null match predicate.
 */
namespace FenteDor.Diagnostics.Tax
{
    public abstract partial class TaxReturnRecognizer : ITaxReturnRecognizer
    {
        public void Recognize(ITaxBinderAdaptor binder, ITaxReturnAdaptorList returnList)
        {
            Recognize(binder, returnList, null);
        }

        public abstract void Recognize(ITaxBinderAdaptor binder, ITaxReturnAdaptorList returnList, System.Predicate<ITaxReturnAdaptor> match);
    }
}
