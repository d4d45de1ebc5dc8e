namespace FenteDor.LorviLin.Interview.Logic
{
    /// <summary>
    /// The filing status the client chooses; the numbers are the return's filing status codes.
    /// </summary>
    public class FilingStatus : XMLBean
    {
        public FilingStatus() { }

        public enum FilingStatusEnum { S = 1, MFJ = 2, MFS = 3, HOH = 4, QW = 5 }

        /// <summary>The codes the dependents screen tests the chosen status against.</summary>
        public enum ASFilingStatus { Single = 1, MarriedFilingSeperate = 3 }

        public int ClientFilingStatus { get; set; }
    }
}
