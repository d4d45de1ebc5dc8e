namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Maine interview answers, as the ME screen sets and reads them.
    /// </summary>
    public class MELogic : XMLBean
    {
        public bool ElectronicallyFileReturn { get; set; }
        public bool FarmingOrFishing { get; set; }
    }
}
