namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Idaho interview answers, as the ID screen sets and reads them. No screen asks
    /// anything for ID, so it holds no answers; the client creates it when a residency entry names ID.
    /// </summary>
    public class IDLogic : XMLBean
    {
    }
}
