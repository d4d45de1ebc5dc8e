namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Missouri interview answers, as the MO screen sets and reads them.
    /// </summary>
    public class MOLogic : XMLBean
    {
        public bool Authorize { get; set; }
        public string CountyCode { get; set; } = string.Empty;
        public string DependentsOver65 { get; set; } = string.Empty;
        public bool Disabled { get; set; }
        public bool FileReturn { get; set; }
        public bool SpouseDisabled { get; set; }
    }
}
