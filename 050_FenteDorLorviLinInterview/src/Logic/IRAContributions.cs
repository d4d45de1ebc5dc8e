/*
 * Holds the taxpayer's and spouse's traditional and Roth IRA contribution amounts, tied to an
 * IRAContributions.xml file in a given directory.
 */
namespace FenteDor.LorviLin.Interview.Logic
{
    /// <summary>
    /// Traditional and Roth IRA contributions of the taxpayer and spouse.
    /// </summary>
    public class IRAContributions : XMLBean
    {
        public const string FILE_NAME = "IRAContributions.xml";

        /// <summary>
        /// Path.Combine joins the directory and FILE_NAME, so "C:\data" gives
        /// "C:\data\IRAContributions.xml" as the path handed to XMLBean.
        /// </summary>
        public IRAContributions(string pDirectoryName) : base(System.IO.Path.Combine(pDirectoryName, FILE_NAME)) { }

        public int FFilingStatus { get; set; }
        public decimal TraditionalIRATaxpayer { get; set; }
        public decimal TraditionalIRASpouse { get; set; }
        public decimal RothIRATaxpayer { get; set; }
        public decimal RothIRASpouse { get; set; }
    }
}
