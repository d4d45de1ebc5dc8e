namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Virginia interview answers, as the VA screen sets and reads them.
    /// </summary>
    public class VALogic : XMLBean
    {
        public string CountyCode { get; set; } = string.Empty;
        public bool Efile { get; set; }
    }
}
