namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Hawaii interview answers, as the HI screen sets and reads them. No screen asks
    /// anything for HI, so it holds no answers; the client creates it when a residency entry names HI.
    /// </summary>
    public class HILogic : XMLBean
    {
    }
}
