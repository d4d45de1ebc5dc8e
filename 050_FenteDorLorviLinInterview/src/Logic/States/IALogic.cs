namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Iowa interview answers, as the IA screen sets and reads them. No screen asks
    /// anything for IA, so it holds no answers; the client creates it when a residency entry names IA.
    /// </summary>
    public class IALogic : XMLBean
    {
    }
}
