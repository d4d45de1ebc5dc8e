namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Illinois interview answers, as the IL screen sets and reads them. No screen asks
    /// anything for IL, so it holds no answers; the client creates it when a residency entry names IL.
    /// </summary>
    public class ILLogic : XMLBean
    {
    }
}
