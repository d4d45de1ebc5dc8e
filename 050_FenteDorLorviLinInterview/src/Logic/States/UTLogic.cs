namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Utah interview answers, as the UT screen sets and reads them.
    /// </summary>
    public class UTLogic : XMLBean
    {
        public bool FileReturn { get; set; }
    }
}
