namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Massachusetts interview answers, as the MA screen sets and reads them.
    /// </summary>
    public class MALogic : XMLBean
    {
        public bool EFile { get; set; }
        public string RentPaid { get; set; } = string.Empty;
    }
}
