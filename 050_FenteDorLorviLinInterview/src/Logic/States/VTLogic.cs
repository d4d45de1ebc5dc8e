namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Vermont interview answers, as the VT screen sets and reads them.
    /// </summary>
    public class VTLogic : XMLBean
    {
        public bool FileReturn { get; set; }
        public string ResidenceState { get; set; } = string.Empty;
        public string SchoolDistrict { get; set; } = string.Empty;
    }
}
