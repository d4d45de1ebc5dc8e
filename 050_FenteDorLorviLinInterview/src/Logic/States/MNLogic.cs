namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Minnesota interview answers, as the MN screen sets and reads them.
    /// </summary>
    public class MNLogic : XMLBean
    {
        public bool EFile { get; set; }
    }
}
