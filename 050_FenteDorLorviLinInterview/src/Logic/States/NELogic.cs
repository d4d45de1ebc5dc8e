namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Nebraska interview answers, as the NE screen sets and reads them.
    /// </summary>
    public class NELogic : XMLBean
    {
        public bool Efile { get; set; }
        public string HighSchool { get; set; } = string.Empty;
        public bool MilitaryDuty { get; set; }
    }
}
