namespace FenteDor.LorviLin.Interview.Logic
{
    /// <summary>
    /// Where the taxpayer lives: 1 the United States, 2 outside it.
    /// </summary>
    public class Location : XMLBean
    {
        public const string FILE_NAME = "Location.xml";

        public Location() { }
        public Location(string pDirectoryName) : base(System.IO.Path.Combine(pDirectoryName, FILE_NAME)) { }

        public int WhereTaxpayerLive { get; set; }
    }
}
