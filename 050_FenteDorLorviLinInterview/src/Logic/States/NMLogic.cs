namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The New Mexico interview answers, as the NM screen sets and reads them.
    /// </summary>
    public class NMLogic : XMLBean
    {
        public bool Efile { get; set; }
    }
}
