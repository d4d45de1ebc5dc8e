namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Ohio interview answers, as the OH screen sets and reads them. No screen asks
    /// anything for OH, so it holds no answers; the client creates it when a residency entry names OH.
    /// </summary>
    public class OHLogic : XMLBean
    {
    }
}
