namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Mississippi interview answers, as the MS screen sets and reads them.
    /// </summary>
    public class MSLogic : XMLBean
    {
        public string CountyCode { get; set; } = string.Empty;
        public bool Efile { get; set; }
        public string NameAlimontyReceipt { get; set; } = string.Empty;
        public string StateOfResidency { get; set; } = string.Empty;
    }
}
