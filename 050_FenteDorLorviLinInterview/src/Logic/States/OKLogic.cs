namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Oklahoma interview answers, as the OK screen sets and reads them. No screen asks
    /// anything for OK, so it holds no answers; the client creates it when a residency entry names OK.
    /// </summary>
    public class OKLogic : XMLBean
    {
    }
}
