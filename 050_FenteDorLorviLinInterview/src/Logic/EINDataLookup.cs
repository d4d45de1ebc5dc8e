/*
 * Passes an EIN straight to the injected IEinDataProvider and returns its result unchanged.
 */
namespace FenteDor.LorviLin.Interview.Logic
{
    public class EINDataLookup
    {
        private IEinDataProvider _einDataProvider;

        public EINDataLookup(IEinDataProvider einDataProvider)
        {
            _einDataProvider = einDataProvider;
        }

        public EINData Lookup(string ein)
        {
            return _einDataProvider.Lookup(ein);
        }
    }
}
