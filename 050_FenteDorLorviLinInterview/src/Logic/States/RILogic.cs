namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Rhode Island interview answers, as the RI screen sets and reads them.
    /// </summary>
    public class RILogic : XMLBean
    {
        public bool FileReturn { get; set; }
        public string Residence { get; set; } = string.Empty;
    }
}
