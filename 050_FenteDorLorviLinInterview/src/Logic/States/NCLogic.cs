namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The North Carolina interview answers, as the NC screen sets and reads them.
    /// </summary>
    public class NCLogic : XMLBean
    {
        public string ChildCareExpenses { get; set; } = string.Empty;
        public string CountyCode { get; set; } = string.Empty;
        public bool Efile { get; set; }
    }
}
