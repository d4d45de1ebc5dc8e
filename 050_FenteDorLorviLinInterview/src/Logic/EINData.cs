/*
 * Carries the employer details returned by an EIN lookup.
 */
namespace FenteDor.LorviLin.Interview.Logic
{
    public class EINData
    {
        public string EIN { get; set; }
        public string EmployerName { get; set; }
        public string Address { get; set; }
        public string CareOfAddress { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public bool Found { get; set; }

        /// <summary>
        /// Every text property starts empty except EIN, which stays null until set. Found starts
        /// false, so an unfilled result reads as not found.
        /// </summary>
        public EINData()
        {
            EmployerName = string.Empty;
            Address = string.Empty;
            CareOfAddress = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            Found = false;
        }
    }
}
