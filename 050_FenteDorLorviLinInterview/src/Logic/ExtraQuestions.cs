/*
 * Stores yes/no interview answers and, in generateJ, writes record lines for six of them. Each set
 * flag adds a declaration line for a record type, a data line that sets a field of record 69
 * instance 1 to "1", or both. The remaining flags are stored here but not read by generateJ.
 */
using System.Text;

namespace FenteDor.LorviLin.Interview.Logic
{
    public class ExtraQuestions : XMLBean
    {
        public const string FILE_NAME = "ExtraQuestions.xml";
        
        private bool eligibleForEducationCredits;
        private bool adoptions;
        private bool qualification;
        private bool childrenReceiveMoreInvestmentIncome;
        private bool receiptOfCashFromBondsForEducationExpenses;
        private bool paymentsToHouseholdEmployees;
        private bool debtForgivenCanceled;
        private bool buyHome;
        private bool energyEfficientItems;
        private bool naturalDisaster;
        private bool fTHCPreviousYears;
        private bool estPayments;
        private bool refundDDSplit;
        private bool refundBonds;
        private bool balanceDueOptions;

        /// <summary>
        /// All flags start false, so generateJ on a fresh instance appends nothing.
        /// </summary>
        public ExtraQuestions()
        {
            
        }

        public bool EligibleForEducationCredits
        {
            get { return eligibleForEducationCredits; }
            set { eligibleForEducationCredits = value; }
        }

        public bool Adoptions
        {
            get { return adoptions; }
            set { adoptions = value; }
        }

        public bool Qualification
        {
            get { return qualification; }
            set { qualification = value; }
        }

        public bool ChildrenReceiveMoreInvestmentIncome
        {
            get { return childrenReceiveMoreInvestmentIncome; }
            set { childrenReceiveMoreInvestmentIncome = value; } 
        }

        public bool ReceiptOfCashFromBondsForEducationExpenses
        {
            get { return receiptOfCashFromBondsForEducationExpenses; }
            set { receiptOfCashFromBondsForEducationExpenses = value; }
        }

        public bool PaymentsToHouseholdEmployees
        {
            get { return paymentsToHouseholdEmployees; }
            set { paymentsToHouseholdEmployees = value; }
        }

        public bool DebtForgivenCanceled
        {
            get { return debtForgivenCanceled; }
            set { debtForgivenCanceled = value; }
        }

        public bool BuyHome
        {
            get { return buyHome; }
            set { buyHome = value; }
        }

        public bool EnergyEfficientItems
        {
            get { return energyEfficientItems; }
            set { energyEfficientItems = value; }
        }

        public bool NaturalDisaster
        {
            get { return naturalDisaster; }
            set { naturalDisaster = value; }
        }

        public bool FTHCPreviousYears
        {
            get { return fTHCPreviousYears; }
            set { fTHCPreviousYears = value; }
        }

        public bool EstPayments
        {
            get { return estPayments; }
            set { estPayments = value; }
        }

        public bool RefundDDSplit
        {
            get { return refundDDSplit; }
            set { refundDDSplit = value; }
        }

        public bool RefundBonds
        {
            get { return refundBonds; }
            set { refundBonds = value; }
        }

        public bool BalanceDueOptions
        {
            get { return balanceDueOptions; }
            set { balanceDueOptions = value; }
        }

        /// <summary>
        /// Each flag is checked on its own in a fixed order, and the output lines follow that
        /// order. The record 69 data lines use distinct fields (68, 48, 52, 67 and 70), so each set
        /// flag writes its own field of that record.
        /// </summary>
        public override void generateJ(StringBuilder jText)
        {
            // Here the record 69 line comes before the record 200 declaration, whereas the blocks
            // below write the declaration first.
            if (this.Adoptions)
            {
                // This createDataLine overload returns the line, which the caller appends.
                jText.AppendLine(createDataLine(69, 1, 68, 0, 0, "1"));
                jText.AppendLine(createDeclarationLine(200, 1, 0, 0));
            }

            if (this.PaymentsToHouseholdEmployees)
            {
                // Declares record 15 and sets field 48 of record 69.
                jText.AppendLine(createDeclarationLine(15, 1, 0, 0));
                jText.AppendLine(createDataLine(69, 1, 48, 0, 0, "1"));
            }

            if (this.ChildrenReceiveMoreInvestmentIncome)
            {
                // Declares record 120 and sets field 52 of record 69.
                jText.AppendLine(createDeclarationLine(120, 1, 0, 0));
                jText.AppendLine(createDataLine(69, 1, 52, 0, 0, "1"));
            }

            if (this.ReceiptOfCashFromBondsForEducationExpenses)
            {
                // Declares record 117 and sets field 67 of record 69.
                jText.AppendLine(createDeclarationLine(117, 1, 0, 0));
                jText.AppendLine(createDataLine(69, 1, 67, 0, 0, "1"));
            }

            // Qualification only declares record 381 and writes no record 69 field.
            if (this.Qualification)
            {
                jText.AppendLine(createDeclarationLine(381, 1, 0, 0));
            }

            // EstPayments sets field 70 of record 69 without declaring any record.
            if (this.EstPayments)
            {
                jText.AppendLine(createDataLine(69, 1, 70, 0, 0, "1"));
            }
        }
    }
}
