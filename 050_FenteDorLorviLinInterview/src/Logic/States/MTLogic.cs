namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Montana interview answers, as the MT screen sets and reads them.
    /// </summary>
    public class MTLogic : XMLBean
    {
        public bool DiscussReturn { get; set; }
        public bool FileReturn { get; set; }
    }
}
