/*
 * Works out which income adjustments apply to a return and writes a flag line for each one that
 * generateJ reports. The parameterless constructor starts every flag at false and reads the loaded
 * form document in two stages. First it uses the answers on the interview sheet when that sheet
 * exists; otherwise it looks for the IRA worksheet and amounts on the Form1040S1 sheet. Then it
 * always checks for the Form3903Path node and reads further Form1040S1 amounts. ReadFlag and
 * HasPositiveAmount do the node lookups. The HSA, new job, health insurance and alimony flags are
 * collected but not written by generateJ.
 */
namespace FenteDor.LorviLin.Interview.Logic
{
    public class Adjustments : XMLBean
    {
        public const string FILE_NAME = "Adjustments.xml";

        private bool purchaseOfBooks;
        private bool ira;
        private bool sep;
        private bool keogh;
        private bool simple;
        private bool paymentOfStudentLoanInterest;
        private bool paymentOfQualifiedPostSecondaryTuitionOrExpenses;
        private bool contributionsToHSA;
        private bool newJob;
        private bool paymentsForSelfEmployedHi;
        private bool paymentOfAlimony;

        public Adjustments(string pDirectoryName) : base(System.IO.Path.Combine(pDirectoryName, FILE_NAME)) { }

        public Adjustments() : base()
        {
            // Without a loaded document, the constructor returns early and every bool field keeps
            // its default of false.
            if (InterviewVariables.dataDocument == null)
            {
                return;
            }

            // These explicit resets make false the starting value for any flag that a later lookup
            // leaves untouched.
            newJob = false;
            purchaseOfBooks = false;
            ira = false;
            sep = false;
            keogh = false;
            simple = false;
            paymentOfStudentLoanInterest = false;
            paymentOfQualifiedPostSecondaryTuitionOrExpenses = false;
            paymentOfAlimony = false;
            contributionsToHSA = false;
            paymentsForSelfEmployedHi = false;

            var settings = FenteDor.LorviLin.Interview.Properties.Settings.Default;
            string interviewSheet = settings.FormInterviewSheetPath;
            string schedule1 = settings.Form1040S1;

            if (InterviewVariables.nav.SelectSingleNode(interviewSheet) != null)
            {
                // Each of these seven entries must exist under the interview sheet and hold text
                // that Convert.ToBoolean accepts, such as True or false.
                ira = ReadFlag(interviewSheet + "/EntryIRA");
                sep = ReadFlag(interviewSheet + "/EntrySEP");
                keogh = ReadFlag(interviewSheet + "/EntryKEOGH");
                simple = ReadFlag(interviewSheet + "/EntrySIMPLE");
                paymentOfStudentLoanInterest = ReadFlag(interviewSheet + "/Entry55-Y");
                paymentOfQualifiedPostSecondaryTuitionOrExpenses = ReadFlag(interviewSheet + "/Entry53-Y");
                purchaseOfBooks = ReadFlag(interviewSheet + "/Entry56-Y");
            }
            else
            {
                // The IRA flag comes from whether the IRA worksheet node is present, not from any
                // amount in it.
                ira = InterviewVariables.nav.SelectSingleNode(settings.FormIRAWkshtPath) != null;
                if (InterviewVariables.nav.SelectSingleNode(schedule1) != null)
                {
                    paymentOfStudentLoanInterest = HasPositiveAmount(schedule1 + "/EntryLINE-20", paymentOfStudentLoanInterest);
                    paymentOfQualifiedPostSecondaryTuitionOrExpenses = HasPositiveAmount(schedule1 + "/EntryLINE-21", paymentOfQualifiedPostSecondaryTuitionOrExpenses);
                }
            }

            newJob = InterviewVariables.nav.SelectSingleNode(settings.Form3903Path) != null;
            if (InterviewVariables.nav.SelectSingleNode(schedule1) != null)
            {
                contributionsToHSA = HasPositiveAmount(schedule1 + "/EntryLINE-12", contributionsToHSA);
                paymentsForSelfEmployedHi = HasPositiveAmount(schedule1 + "/EntryLINE-16", paymentsForSelfEmployedHi);
                paymentOfAlimony = HasPositiveAmount(schedule1 + "/EntryLINE-18A", paymentOfAlimony);
                purchaseOfBooks = HasPositiveAmount(schedule1 + "/EntryLINE-10", purchaseOfBooks);
            }
        }

        private static bool ReadFlag(string path)
        {
            return System.Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(path).InnerXml);
        }

        /// <summary>
        /// Returns currentValue when the node is missing, so a missing line keeps whatever was set
        /// before. Otherwise the text is parsed as a double and only a value above zero counts:
        /// 250.00 gives true, while 0 or -15 give false.
        /// </summary>
        private static bool HasPositiveAmount(string path, bool currentValue)
        {
            var node = InterviewVariables.nav.SelectSingleNode(path);
            if (node == null)
            {
                return currentValue;
            }
            return System.Convert.ToDouble(node.InnerXml) > 0d;
        }

        public bool PurchaseOfBooks
        {
            get { return purchaseOfBooks; }
            set { purchaseOfBooks = value; }
        }

        public bool IRA
        {
            get { return ira; }
            set { ira = value; }
        }

        public bool SEP
        {
            get { return sep; }
            set { sep = value; }
        }

        public bool Keogh
        {
            get { return keogh; }
            set { keogh = value; }
        }

        public bool Simple
        {
            get { return simple; }
            set { simple = value; }
        }

        public bool PaymentOfStudentLoanInterest
        {
            get { return paymentOfStudentLoanInterest; }
            set { paymentOfStudentLoanInterest = value; }
        }

        public bool PaymentOfQualifiedPostSecondaryTuitionOrExpenses
        {
            get { return paymentOfQualifiedPostSecondaryTuitionOrExpenses; }
            set { paymentOfQualifiedPostSecondaryTuitionOrExpenses = value; }
        }

        public bool ContributionsToHSA
        {
            get { return contributionsToHSA; }
            set { contributionsToHSA = value; }
        }

        public bool NewJob
        {
            get { return newJob; }
            set { newJob = value; }
        }

        public bool PaymentsForSelfEmployedHealthInsurance
        {
            get { return paymentsForSelfEmployedHi; }
            set { paymentsForSelfEmployedHi = value; }
        }

        public bool PaymentOfAlimony
        {
            get { return paymentOfAlimony; }
            set { paymentOfAlimony = value; }
        }

        public override void generateJ(System.Text.StringBuilder jText)
        {
            if (PurchaseOfBooks || PaymentOfQualifiedPostSecondaryTuitionOrExpenses)
            {
                createDataLine(jText, 69, 1, 66, 0, 0, "1");
            }
            if (IRA)
            {
                createDataLine(jText, 69, 1, 62, 0, 0, "1");
            }
            if (SEP)
            {
                createDataLine(jText, 69, 1, 63, 0, 0, "1");
            }
            if (Keogh)
            {
                createDataLine(jText, 69, 1, 64, 0, 0, "1");
            }
            if (Simple)
            {
                createDataLine(jText, 69, 1, 65, 0, 0, "1");
            }
            if (IRA || SEP || Keogh || Simple)
            {
                createDataLine(jText, 69, 1, 69, 0, 0, "1");
            }
            if (PaymentOfStudentLoanInterest)
            {
                createDataLine(jText, 69, 1, 54, 0, 0, "1");
            }
        }
    }
}
