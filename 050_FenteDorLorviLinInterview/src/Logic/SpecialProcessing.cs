namespace FenteDor.LorviLin.Interview.Logic
{
    /// <summary>
    /// The special-processing answer the screen stores as a number.
    /// </summary>
    public class SpecialProcessing : XMLBean
    {
        public const string FILE_NAME = "SpecialProcessing.xml";

        public SpecialProcessing() { }
        public SpecialProcessing(string pDirectoryName) : base(System.IO.Path.Combine(pDirectoryName, FILE_NAME)) { }

        public int IsTaxpayerEligibleForSpecialProcessing { get; set; }
    }
}
