namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Delaware interview answers, as the DE screen sets and reads them. No screen asks
    /// anything for DE, so it holds no answers; the client creates it when a residency entry names DE.
    /// </summary>
    public class DELogic : XMLBean
    {
    }
}
