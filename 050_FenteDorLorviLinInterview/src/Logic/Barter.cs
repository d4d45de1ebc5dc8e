/*
 * Writes declaration lines for barter answers: 36 when there is a barter agreement, the same
 * number Assets writes for stocks, and 81 when there are installment payments.
 */
namespace FenteDor.LorviLin.Interview.Logic
{
    internal class Barter : XMLBean
    {
        public const string FILE_NAME = "Barter.xml";

        private bool barterAgreement;
        private bool installmentPayments;

        public Barter(string pDirectoryName) : base(System.IO.Path.Combine(pDirectoryName, FILE_NAME)) { }
        public Barter() : base() { }

        public bool BarterAgreement
        {
            get { return barterAgreement; }
            set { barterAgreement = value; }
        }

        public bool InstallmentPayments
        {
            get { return installmentPayments; }
            set { installmentPayments = value; }
        }

        /// <summary>
        /// With both flags false nothing is appended; with both true, 36 comes before 81.
        /// </summary>
        public override void generateJ(System.Text.StringBuilder jText)
        {
            if (BarterAgreement)
            {
                jText.AppendLine(createDeclarationLine(36, 1, 0, 0));
            }
            if (InstallmentPayments)
            {
                jText.AppendLine(createDeclarationLine(81, 1, 0, 0));
            }
        }
    }
}
