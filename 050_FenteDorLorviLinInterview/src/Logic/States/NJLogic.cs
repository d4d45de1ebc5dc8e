namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The New Jersey interview answers, as the NJ screen sets and reads them.
    /// </summary>
    public class NJLogic : XMLBean
    {
        public string CountyCode { get; set; } = string.Empty;
        public bool Efile { get; set; }
        public bool FilingSeparately { get; set; }
        public bool NameHasChanged { get; set; }
        public bool NoMailNextYear { get; set; }
        public string PropertyTaxes { get; set; } = string.Empty;
        public string RentYouPaid { get; set; } = string.Empty;
    }
}
