namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Colorado interview answers, as the CO screen sets and reads them.
    /// </summary>
    public class COLogic : XMLBean
    {
        public bool DoYouWantToEfile { get; set; }
    }
}
