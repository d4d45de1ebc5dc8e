namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Arkansas interview answers, as the AR screen sets and reads them. No screen asks
    /// anything for AR, so it holds no answers; the client creates it when a residency entry names AR.
    /// </summary>
    public class ARLogic : XMLBean
    {
    }
}
