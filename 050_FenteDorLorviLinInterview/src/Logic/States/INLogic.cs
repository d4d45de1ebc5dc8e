namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Indiana interview answers, as the IN screen sets and reads them. No screen asks
    /// anything for IN, so it holds no answers; the client creates it when a residency entry names IN.
    /// </summary>
    public class INLogic : XMLBean
    {
    }
}
