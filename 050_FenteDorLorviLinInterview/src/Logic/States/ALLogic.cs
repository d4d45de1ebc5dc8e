namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Alabama interview answers, as the AL screen sets and reads them. No screen asks
    /// anything for AL, so it holds no answers; the client creates it when a residency entry names AL.
    /// </summary>
    public class ALLogic : XMLBean
    {
    }
}
