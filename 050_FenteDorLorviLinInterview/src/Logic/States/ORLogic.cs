namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Oregon interview answers, as the OR screen sets and reads them. No screen asks
    /// anything for OR, so it holds no answers; the client creates it when a residency entry names OR.
    /// </summary>
    public class ORLogic : XMLBean
    {
    }
}
