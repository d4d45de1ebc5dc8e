namespace FenteDor.LorviLin.Interview.Logic
{
    /// <summary>Looks up an employer by EIN.</summary>
    public interface IEinDataProvider
    {
        EINData Lookup(string ein);
    }
}
