namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The West Virginia interview answers, as the WV screen sets and reads them.
    /// </summary>
    public class WVLogic : XMLBean
    {
        public bool FileReturn { get; set; }
    }
}
