namespace FenteDor.LorviLin.Interview.Logic
{
    /// <summary>
    /// Student loan interest paid by the taxpayer and spouse.
    /// </summary>
    public class StudentLoanInterest : XMLBean
    {
        public const string FILE_NAME = "StudentLoanInterest.xml";

        public StudentLoanInterest(string pDirectoryName) : base(System.IO.Path.Combine(pDirectoryName, FILE_NAME)) { }

        public int FFilingStatus { get; set; }
        public decimal StudentLoanInterestTaxpayer { get; set; }
        public decimal StudentLoanInterestSpouse { get; set; }
    }
}
