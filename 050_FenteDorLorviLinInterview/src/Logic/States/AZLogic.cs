using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// Implements LorviLin State Logic for Arizona.
    /// </summary>
    public class AZLogic : XMLBean
    {
        /// <summary>
        /// This name is combined with the directory passed to the constructor that takes a path.
        /// </summary>
        public const string FILE_NAME = "AZ.xml";

        /// <summary>
        /// Type: Interview Input.
        /// Meaning: Is this return a married filing joint or qualifying widower HoH change taxpayer?
        /// </summary>
        private Boolean marriedFilingHoH;
        /// <summary>
        /// Type: Intervew Input.
        /// Meaning: Is this return a married filing separate taxpayer claiming one exemption?
        /// </summary>
        private Boolean mFSClaimingOne;
        /// <summary>
        /// Type: Interview Input.
        /// Meaning: If taxpayer is married filing separate does the spouse itemize?
        /// </summary>
        private Boolean spouseItemized;
        /// <summary>
        /// Type: Interview Input.
        /// Meaning: Does the taxpayer qualify for the Excise Tax Credit.
        /// </summary>
        private Boolean exciseTaxCredit;
        /// <summary>
        /// Type: Interview Input.
        /// Meaning: If the taxpayer qualifies for excise tax credit, what amount is it.
        /// </summary>
        private string exciseTaxCreditAmount;
        /// <summary>
        /// Type: Interview Input.
        /// Meaning: Does the Taxpayer wish to file electronically?
        /// </summary>
        private Boolean electronicallyFile;
        /// <summary>
        /// Type: Interview Input.
        /// Meaning: Does the taxpayer already have a federal SSA pin number?
        /// </summary>
        private Boolean federalPIN;
        /// <summary>
        /// Type: Interview Input.
        /// Meaning: Does the spouse already have a federal SSA pin number?
        /// </summary>
        private Boolean spouseFederalPIN;

        /// <summary>
        /// Initialisizes all forms for this state.
        /// </summary>
        public AZLogic(string pDirectoryName) : base(System.IO.Path.Combine(pDirectoryName, FILE_NAME))
        {
        }


        /// <summary>
        /// The state is read from the interview document only when the document exists and the AZ
        /// 140 page 1 node is present. Otherwise every flag stays false and the amount stays null.
        /// </summary>
        public AZLogic()
        {
            if (!(InterviewVariables.dataDocument == null))
            {
                if (!(InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormAZ140Page1) == null))
                {
                    // Convert.ToBoolean throws on text that is not "True" or "False", including
                    // empty text, so each entry node has to hold one of those values.
                    MarriedFilingHoH = Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormAZ140Page1 + "/Entry17-HHY").InnerXml);
                    MFSClaimingOne = Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormAZ140Page1 + "/Entry17-MFSY").InnerXml);
                    SpouseItemized = Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormAZ140Page1 + "/EntryMFSBOTH").InnerXml);
                    ExciseTaxCredit = Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormAZ140Page1 + "/EntryLINE-31Y").InnerXml);
                    ExciseTaxCreditAmount = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormAZ140Page1 + "/EntryLINE-31A").InnerXml;
                    ElectronicallyFiling = Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormAZ140Page1 + "/EntryEF-Y").InnerXml);
                    // These two flags come from the AZ 8453 node. If that node is missing,
                    // both flags stay false.
                    if (!(InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormAZ18453J) == null))
                    {
                        FederalPIN = Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormAZ18453J + "/EntryTP-YES").InnerXml);
                        SpouseFederalPIN = Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormAZ18453J + "/EntrySP-YES").InnerXml);
                    }
                }
            }
        }


        #region Properties

        public Boolean MarriedFilingHoH
        {
            get
            {
                return marriedFilingHoH;
            }
            set
            {
                marriedFilingHoH = value;
            }
        }
        public Boolean MFSClaimingOne
        {
            get
            {
                return mFSClaimingOne;
            }
            set
            {
                mFSClaimingOne = value;
            }
        }
        public Boolean SpouseItemized
        {
            get
            {
                return spouseItemized;
            }
            set
            {
                spouseItemized = value;
            }
        }
        public Boolean ExciseTaxCredit
        {
            get
            {
                return exciseTaxCredit;
            }
            set
            {
                exciseTaxCredit = value;
            }
        }
        public string ExciseTaxCreditAmount
        {
            get
            {
                return exciseTaxCreditAmount;
            }
            set
            {
                exciseTaxCreditAmount = value;
            }
        }
        public Boolean ElectronicallyFiling
        {
            get
            {
                return electronicallyFile;
            }
            set
            {
                electronicallyFile = value;
            }
        }
        public Boolean FederalPIN
        {
            get
            {
                return federalPIN;
            }
            set
            {
                federalPIN = value;
            }
        }
        public Boolean SpouseFederalPIN
        {
            get
            {
                return spouseFederalPIN;
            }
            set
            {
                spouseFederalPIN = value;
            }
        }
        #endregion
        /// <summary>
        /// Creates the necessary lines for lorvilin for this state. Copies data from local variables
        /// of this instance of state data and breaks it apart into LorviLin lines to be produced.
        /// </summary>
        public override void generateJ(StringBuilder jText)
        {
            // The declaration line for this return is written first, and every data line below
            // uses the same 1503 and 1 values.
            jText.AppendLine(createDeclarationLine(1503, 1, 0, 0));
            if (MarriedFilingHoH == true)
            {
                // Yes/no answers are written as "1" for yes and "2" for no.
                createDataLine(jText, 1503, 1, 1, 0, 0, "1");
            }
            else
            {
                createDataLine(jText, 1503, 1, 1, 0, 0, "2");
            }
            if (MFSClaimingOne == true)
            {
                createDataLine(jText, 1503, 1, 2, 0, 0, "1");
            }
            else
            {
                createDataLine(jText, 1503, 1, 2, 0, 0, "2");
            }
            // This answer is written through BoolToString with "X" instead of the 1/2 coding used
            // for the other answers.
            createDataLine(jText, 1503, 1, 3, 0, 0, BoolToString("X", SpouseItemized));
            if (ExciseTaxCredit == true)
            {
                createDataLine(jText, 1503, 1, 4, 0, 0, "1");
            }
            else
            {
                createDataLine(jText, 1503, 1, 4, 0, 0, "2");
            }
            if (!(String.IsNullOrEmpty(ExciseTaxCreditAmount)))
            {
                // The first character of the stored amount is dropped. A one-character value would
                // export as empty text.
                createDataLine(jText, 1503, 1, 5, 0, 0, ExciseTaxCreditAmount.Remove(0, 1));
            }
            // The field numbers written for this return are 1, 2, 3, 4, 5, 8, 11 and 14.
            if (ElectronicallyFiling == true)
            {
                createDataLine(jText, 1503, 1, 8, 0, 0, "1");
            }
            else
            {
                createDataLine(jText, 1503, 1, 8, 0, 0, "2");
            }
            if (FederalPIN == true)
            {
                createDataLine(jText, 1503, 1, 11, 0, 0, "1");
            }
            else
            {
                createDataLine(jText, 1503, 1, 11, 0, 0, "2");
            }
            if (SpouseFederalPIN == true)
            {
                createDataLine(jText, 1503, 1, 14, 0, 0, "1");
            }
            else
            {
                createDataLine(jText, 1503, 1, 14, 0, 0, "2");
            }
        }
    }
}
