namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Kansas interview answers, as the KS screen sets and reads them.
    /// </summary>
    public class KSLogic : XMLBean
    {
        public bool EfileThisReturn { get; set; }
        public bool NameOrAddressChanged { get; set; }
        public string SchoolDistNumber { get; set; } = string.Empty;
    }
}
