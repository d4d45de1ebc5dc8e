namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Wisconsin interview answers, as the WI screen sets and reads them.
    /// </summary>
    public class WILogic : XMLBean
    {
        public int CVOrT { get; set; }
        public string CityVillageOrTown { get; set; } = string.Empty;
        public string CountyCode { get; set; } = string.Empty;
        public bool Efile { get; set; }
        public string PropertyTaxesPaid { get; set; } = string.Empty;
        public string RentPaidIncluded { get; set; } = string.Empty;
        public string RentPaidNotIncluded { get; set; } = string.Empty;
        public string SchoolNumber { get; set; } = string.Empty;
    }
}
