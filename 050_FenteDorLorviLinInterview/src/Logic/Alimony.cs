namespace FenteDor.LorviLin.Interview.Logic
{
    /// <summary>
    /// Alimony recipient and amount, saved as Alimony.xml.
    /// </summary>
    internal class Alimony : XMLBean
    {
        public const string FILE_NAME = "Alimony.xml";

        private string recipientSSN;
        private decimal amount;

        public Alimony(string pDirectoryName) : base(System.IO.Path.Combine(pDirectoryName, FILE_NAME)) { }
        public Alimony() : base() { }

        public string RecipientSSN
        {
            get { return recipientSSN; }
            set { recipientSSN = value; }
        }

        public decimal Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        public override void generateJ(System.Text.StringBuilder jText)
        {
            // Both lines are always written, even with a null SSN or a zero amount. Amount is
            // formatted with the invariant culture, so 1234.5 appears as "1234.5".
            createDataLine(jText, 19, 1, 186, 0, 0, RecipientSSN);
            createDataLine(jText, 19, 1, 9, 0, 0, Amount.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
