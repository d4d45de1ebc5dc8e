namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Maryland interview answers, as the MD screen sets and reads them.
    /// </summary>
    public class MDLogic : XMLBean
    {
        public string County { get; set; } = string.Empty;
        public bool Efile { get; set; }
    }
}
