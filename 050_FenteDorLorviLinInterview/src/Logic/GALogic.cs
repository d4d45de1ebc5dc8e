/*
 * Holds the answers for one state form, fills them from the shared interview XML document, and
 * writes them out as text lines. The parameterless constructor reads page nodes through
 * InterviewVariables.nav and converts their text into booleans, dates and a decimal. The two
 * disabled flags are not read there and must be set by the caller. generateJ then emits a
 * declaration line followed by data lines for record 5503, with a field number chosen for each
 * property.
 */
using System;
using System.Text;
using System.IO;
using FenteDor.LorviLin.Interview.Properties;
using FenteDor.LorviLin.Interview.Logic.Validation;
using System.Xml.XPath;

namespace FenteDor.LorviLin.Interview.Logic
{
    /// <summary>
    /// Form GA-500
    /// </summary>
    public class GALogic : XMLBean
    {
        /// <summary>
        /// Joined with a directory name by the path-taking constructor to form the file path passed
        /// to the base class.
        /// </summary>
        public const string FILE_NAME = "GA.xml";

        /// <summary>
        /// Neither constructor sets this or IsSpouseDisabled; in generateJ they decide whether the
        /// taxpayer's and the spouse's disability type and date lines are written.
        /// </summary>
        public bool IsTaxpayerDisabled { get; set; }
        public bool IsSpouseDisabled { get; set; }
        public bool AddressChanged { get; set; }
        public string TaxpayerDisabilityIncomeType { get; set; }
        public string SpouseDisabilityIncomeType { get; set; }
        /// <summary>
        /// Assigned DateTime.MinValue by the constructor when the XML date field is empty.
        /// </summary>
        public DateTime TaxpayerDisabilityDate { get; set; }
        public DateTime SpouseDisabilityDate { get; set; }
        public decimal AmountPaidLastYearForGAIncomeBalance { get; set; }
        public bool EFile { get; set; }
        public bool AuthorizePreparer { get; set; }

        public GALogic(string pDirectoryName)
            : base(Path.Combine(pDirectoryName, FILE_NAME))
        {
        }

        public GALogic()
        {
            // Reading happens only when a data document is loaded and the first page node exists;
            // otherwise every property keeps its default (false, null, DateTime.MinValue or 0).
            if (InterviewVariables.dataDocument != null &&
                InterviewVariables.nav.SelectSingleNode(Settings.Default.FormGA500Page1) != null)
            {
                AddressChanged = Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormGA500Page1 + "/EntryCHGY").InnerXml);
                TaxpayerDisabilityIncomeType = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormGA500Page4 + "/EntryDISABY").InnerXml;
                string strTaxpayerDisabilityDate = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormGA500Page4 + "/EntryDATEDISY").InnerXml;
                string strSpouseDisabilityDate = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormGA500Page4 + "/EntryDATEDISS").InnerXml;
                // An empty date string becomes DateTime.MinValue instead of being passed to
                // Convert.ToDateTime, which would throw a FormatException on it.
                if (strTaxpayerDisabilityDate != "")
                {
                    TaxpayerDisabilityDate = Convert.ToDateTime(strTaxpayerDisabilityDate);
                }
                else
                {
                    TaxpayerDisabilityDate = DateTime.MinValue;
                }
                SpouseDisabilityIncomeType = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormGA500Page4 + "/EntryDISABS").InnerXml;
                if (strSpouseDisabilityDate != "")
                {
                    SpouseDisabilityDate = Convert.ToDateTime(strSpouseDisabilityDate);
                }
                else
                {
                    SpouseDisabilityDate = DateTime.MinValue;
                }
                string strAmountPaidLastYearForGAIncomeBalance = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormGA500Page2 + "/EntryLINE-12C").InnerXml;
                // When the amount text is null or empty the property is left unchanged, so it
                // stays 0 for a new object.
                if (!string.IsNullOrEmpty(strAmountPaidLastYearForGAIncomeBalance))
                {
                    AmountPaidLastYearForGAIncomeBalance = Convert.ToDecimal(strAmountPaidLastYearForGAIncomeBalance);
                }
                EFile = Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormGA500Page3 + "/EntryEF-Y").InnerXml);
                AuthorizePreparer = Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormGA500Page3 + "/EntryDISCUSSY").InnerXml);
            }
        }

        public override void generateJ(StringBuilder jText)
        {
            // The declaration line for record 5503 comes before all of its data lines.
            jText.AppendLine(createDeclarationLine(5503, 1, 0, 0));
            // Yes/no answers are encoded as "1" for true and "2" for false; this one goes in field
            // 28.
            if (AddressChanged)
                createDataLine(jText, 5503, 1, 28, 0, 0, "1");
            else
                createDataLine(jText, 5503, 1, 28, 0, 0, "2");

            // Fields 2 and 3 (taxpayer) and 4 and 5 (spouse) are written only when the matching
            // disabled flag is set, so otherwise no line appears for them at all.
            if (IsTaxpayerDisabled)
            {
                createDataLine(jText, 5503, 1, 2, 0, 0, TaxpayerDisabilityIncomeType);
                // A date that TWIValidate.isValidDate rejects is written as an empty value; a
                // valid one is formatted as two-digit month, two-digit day and four-digit year
                // separated by slashes.
                if (TWIValidate.isValidDate(TaxpayerDisabilityDate))
                {
                    createDataLine(jText, 5503, 1, 3, 0, 0, TaxpayerDisabilityDate.ToString("MM/dd/yyyy"));
                }
                else
                {
                    createDataLine(jText, 5503, 1, 3, 0, 0, "");
                }
            }
            if (IsSpouseDisabled)
            {
                createDataLine(jText, 5503, 1, 4, 0, 0, SpouseDisabilityIncomeType); 
                if (TWIValidate.isValidDate(SpouseDisabilityDate))
                {
                    createDataLine(jText, 5503, 1, 5, 0, 0, SpouseDisabilityDate.ToString("MM/dd/yyyy"));
                }
                else
                {
                    createDataLine(jText, 5503, 1, 5, 0, 0, "");
                }
            }
            // The amount is turned into text with decimal.ToString in the current culture, then
            // any dollar or pound sign is removed; under a culture with a dot separator, 125.50 is
            // written as "125.50".
            createDataLine(jText, 5503, 1, 6, 0, 0, AmountPaidLastYearForGAIncomeBalance.ToString().Replace("$", "").Replace("£", ""));
            // Field 10 and, below, field 16 use the same "1"/"2" encoding.
            if (EFile)
                createDataLine(jText, 5503, 1, 10, 0, 0, "1");
            else
                createDataLine(jText, 5503, 1, 10, 0, 0, "2");

            if (AuthorizePreparer)
                createDataLine(jText, 5503, 1, 16, 0, 0, "1");
            else
                createDataLine(jText, 5503, 1, 16, 0, 0, "2");
        }
    }
}
