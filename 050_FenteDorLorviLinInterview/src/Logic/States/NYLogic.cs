namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The New York interview answers, as the NY screen sets and reads them. No screen asks
    /// anything for NY, so it holds no answers; the client creates it when a residency entry names NY.
    /// </summary>
    public class NYLogic : XMLBean
    {
    }
}
