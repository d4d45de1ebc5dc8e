/*
 * Holds the client's chosen states, kept in SelectStates.xml in the directory given to the
 * constructor.
 */
namespace FenteDor.LorviLin.Interview.Logic
{
    /// <summary>
    /// The states the client files in: two full-year, two part-year and five nonresident.
    /// </summary>
    public class SelectStates : XMLBean
    {
        public const string FILE_NAME = "SelectStates.xml";

        public SelectStates(string pDirectoryName) : base(System.IO.Path.Combine(pDirectoryName, FILE_NAME)) { }

        /// <summary>
        /// Every slot starts as an empty string, so an unchosen state reads as empty rather than
        /// null. The nine slots mirror InterviewVariables' FullYear1 to NonRes5 fields.
        /// </summary>
        public string FullYear1 { get; set; } = string.Empty;
        public string FullYear2 { get; set; } = string.Empty;
        public string PartYear1 { get; set; } = string.Empty;
        public string PartYear2 { get; set; } = string.Empty;
        public string NonResident1 { get; set; } = string.Empty;
        public string NonResident2 { get; set; } = string.Empty;
        public string NonResident3 { get; set; } = string.Empty;
        public string NonResident4 { get; set; } = string.Empty;
        public string NonResident5 { get; set; } = string.Empty;
    }
}
