namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Kentucky interview answers, as the KY screen sets and reads them.
    /// </summary>
    public class KYLogic : XMLBean
    {
        public bool DoYouWantToEfile { get; set; }
        public bool SpNationalGuardMember { get; set; }
        public bool TpNationalGuardMember { get; set; }
    }
}
