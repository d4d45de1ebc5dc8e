namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Pennsylvania interview answers, as the PA screen sets and reads them.
    /// </summary>
    public class PALogic : XMLBean
    {
        public bool FileReturn { get; set; }
        public string SchoolCode { get; set; } = string.Empty;
    }
}
