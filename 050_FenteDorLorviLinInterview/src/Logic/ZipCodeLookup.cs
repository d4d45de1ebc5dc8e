namespace FenteDor.LorviLin.Interview.Logic
{
    /// <summary>
    /// Forwards each zip code lookup to the supplied provider, as EINDataLookup does for EINs.
    /// </summary>
    public class ZipCodeLookup
    {
        private IZipCodeDataProvider _zipCodeDataProvider;

        public ZipCodeLookup(IZipCodeDataProvider zipCodeDataProvider)
        {
            _zipCodeDataProvider = zipCodeDataProvider;
        }

        public ZipCodeInfo Lookup(string zipCode)
        {
            return _zipCodeDataProvider.Lookup(zipCode);
        }
    }
}
