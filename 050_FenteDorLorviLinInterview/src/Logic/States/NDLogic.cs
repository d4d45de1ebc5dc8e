namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The North Dakota interview answers, as the ND screen sets and reads them.
    /// </summary>
    public class NDLogic : XMLBean
    {
        public string DistrictCode { get; set; } = string.Empty;
        public bool FileReturn { get; set; }
        public string IncomeCode { get; set; } = string.Empty;
        public bool PayedFederalTax { get; set; }
        public bool Resident { get; set; }
        public string StateOfReprocity { get; set; } = string.Empty;
    }
}
