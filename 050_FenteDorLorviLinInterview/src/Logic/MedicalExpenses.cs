/*
 * Holds the medical expense answers, kept in MedicalExpenses.xml inside the directory given to the
 * constructor, which passes that combined path to XMLBean.
 */
namespace FenteDor.LorviLin.Interview.Logic
{
    /// <summary>
    /// Medical expenses and miles.
    /// </summary>
    public class MedicalExpenses : XMLBean
    {
        public const string FILE_NAME = "MedicalExpenses.xml";

        public MedicalExpenses(string pDirectoryName) : base(System.IO.Path.Combine(pDirectoryName, FILE_NAME)) { }

        public decimal DoctorsExpenses { get; set; }
        public decimal MedicalInsurance { get; set; }
        /// <summary>
        /// A decimal count of miles, not a dollar amount.
        /// </summary>
        public decimal MedicalMiles { get; set; }
        public decimal OtherTransportation { get; set; }
        public decimal PrescriptionExpenses { get; set; }
    }
}
