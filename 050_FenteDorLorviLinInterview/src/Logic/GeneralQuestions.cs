namespace FenteDor.LorviLin.Interview.Logic
{
    /// <summary>
    /// The general questions section of the client; no present screen asks them.
    /// </summary>
    public class GeneralQuestions : XMLBean
    {
        public GeneralQuestions() { }
    }
}
