namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The South Carolina interview answers, as the SC screen sets and reads them.
    /// </summary>
    public class SCLogic : XMLBean
    {
        public bool AuthorizeDiscussThisReturn { get; set; }
        public string CountyCode { get; set; } = string.Empty;
        public bool Efile { get; set; }
    }
}
