namespace FenteDor.LorviLin.Interview.Logic
{
    /// <summary>Looks up the city and state of a zip code.</summary>
    public interface IZipCodeDataProvider
    {
        ZipCodeInfo Lookup(string zipCode);
    }
}
