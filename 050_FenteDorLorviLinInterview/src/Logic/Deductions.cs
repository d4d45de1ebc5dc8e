/*
 * Turns entries in the loaded interview document into yes/no deduction flags, then writes one
 * output line for each flag that is set. The parameterless constructor reads through the shared
 * InterviewVariables.nav navigator, but only when InterviewVariables.dataDocument is non-null. It
 * tests the text under Settings.Default.Form4684Path and the amounts under
 * Settings.Default.FormSchAPath, and stores the results in the properties. generateJ later reads
 * those properties and appends lines to the caller's builder. The directory constructor only hands
 * a path to XMLBean and reads no entries itself.
 */
#region Imports

using System;
using System.IO;
using System.Text;
using Microsoft.Win32;
using System.Xml.XPath;
using FenteDor.LorviLin.Interview.Logic.Validation;
using FenteDor.LorviLin.Interview.Properties;

#endregion

namespace FenteDor.LorviLin.Interview.Logic
{
    class Deductions : XMLBean
    {
        #region Constants

        /// <summary>
        /// Joined to the directory by the first constructor to form the path given to XMLBean.
        /// </summary>
        public const String FILE_NAME = "Deductions.xml";
  
        #endregion

        #region Constructors  

        /// <summary>
        /// Builds the path with Path.Combine, so a directory "data" gives "data\Deductions.xml" on
        /// Windows. No document entries are read here.
        /// </summary>
        public Deductions(String pDirectoryName)
            : base(Path.Combine(pDirectoryName, Deductions.FILE_NAME))
        {

        }

        #endregion

        #region Instance Variables

        /// <summary>
        /// Backing fields for the properties below. As Boolean fields they start false, and that
        /// value stands for any flag the constructor does not set.
        /// </summary>
        private Boolean medicalOrDentalExpenses;
        private Boolean salesTax;
        private Boolean realEstateOrPersonalPropertyTax;
        private Boolean contributionsToCharities;
        private Boolean nonCashContributions;
        private Boolean casualtyLoss;
        private Boolean personalCarOrTruckExpenses;
        private Boolean unionDuesOrPurchaseOfWorkUniforms;
        private Boolean taxPreparationFeesLastYear;
        private Boolean safeDepositBoxFeesLastYear;
        private Boolean homeMortgageInterest;
        
        #endregion

        #region Constructor
        
        /// <summary>
        /// Reads the shared navigator rather than a file of its own. It passes no path, so
        /// XMLBean's parameterless constructor runs first.
        /// </summary>
        public Deductions()
        {
            if (InterviewVariables.dataDocument != null)
            {
                // The six flags the document can set are cleared before reading, so each one
                // becomes true only through its own test below.
                CasualtyLossFromFire = false;
                MedicalOrDentalExpenses = false;
                HomeMortgageInterest = false;
                RealEstateOrPersonalPropertyTax = false;
                ContributionsToCharities = false;
                NonCashContributions = false;

                String casualtyLossEntries;
                casualtyLossEntries = "";

                // All four entries must exist. SelectSingleNode returns null for a missing one,
                // calling .InnerXml on null throws, and the catch turns that into an empty result.
                try
                {
                    casualtyLossEntries = InterviewVariables.nav.SelectSingleNode(Settings.Default.Form4684Path + "/EntryTYPE-1A").InnerXml +
                                        InterviewVariables.nav.SelectSingleNode(Settings.Default.Form4684Path + "/EntryCITY-1A").InnerXml +
                                        InterviewVariables.nav.SelectSingleNode(Settings.Default.Form4684Path + "/EntryZIP-1A").InnerXml +
                                        InterviewVariables.nav.SelectSingleNode(Settings.Default.Form4684Path + "/EntryDATE-1A").InnerXml;
                }
                catch
                {
                    casualtyLossEntries = String.Empty;
                }

                // The four texts are joined, so one filled entry is enough. For example, "abc" in
                // TYPE with the other three empty joins to "abc" and sets the flag.
                if (!String.IsNullOrEmpty(casualtyLossEntries))
                {
                    CasualtyLossFromFire = true;
                }

                Double vehicleOrRealEstatePersonalProperty = 0.00;
                Double realEstateTaxesWithhold = 0.00;
                Double personalPropertyTax = 0.00;
                // Each read has its own try, so a missing or non-numeric entry counts as zero
                // without affecting the others.
                try
                {
                    realEstateTaxesWithhold = Convert.ToDouble(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormSchAPath + "/EntryPRO-5A").InnerXml);
                }
                catch
                {
                    realEstateTaxesWithhold = 0.00;
                }
                try
                {
                    vehicleOrRealEstatePersonalProperty = Convert.ToDouble(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormSchAPath + "/EntryORGLN6").InnerXml);
                }
                catch
                {
                    vehicleOrRealEstatePersonalProperty = 0.00;
                }
                try
                {
                    personalPropertyTax = Convert.ToDouble(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormSchAPath + "/EntryORGLN8").InnerXml);
                }
                catch
                {
                    personalPropertyTax = 0.00;
                }
                
                // Only strictly positive amounts count. Entries 0, -5 and 12.5 give true through
                // the third test, while 0, -5 and 0 give false.
                RealEstateOrPersonalPropertyTax =  (vehicleOrRealEstatePersonalProperty > 0.00) || (realEstateTaxesWithhold > 0.00) || (personalPropertyTax > 0.00);

                Double mortgageInterestDonePaid = 0.00;
                try
                {
                    // A missing or unparsable Entry8A-A gives zero, and so HomeMortgageInterest
                    // becomes false.
                    mortgageInterestDonePaid = Convert.ToDouble(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormSchAPath + "/Entry8A-A").InnerXml);
                }
                catch
                {
                    mortgageInterestDonePaid = 0.00;
                }
                HomeMortgageInterest = mortgageInterestDonePaid > 0.00;

                Double medical = 0.00;
                try
                {
                    medical = Convert.ToDouble(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormSchAPath + "/EntryLINE-1").InnerXml);
                }
                catch
                {
                    medical = 0.00;
                }
                // The same positive-amount rule applies to EntryLINE-1, so "0.00" or "-10" leave
                // MedicalOrDentalExpenses false.
                MedicalOrDentalExpenses = (medical > 0.00);


                Double nonCashCharitableContributions = 0.00;
                Double charitableCashContributions = 0.00;
                // As with the property taxes, each line has its own try, so a failure on one
                // leaves the other as read.
                try
                {
                    nonCashCharitableContributions = Convert.ToDouble(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormSchAPath + "/EntryLINE-12").InnerXml);
                }
                catch
                {
                    nonCashCharitableContributions = 0.00;
                }
                try
                {
                    charitableCashContributions = Convert.ToDouble(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormSchAPath + "/EntryLINE-11").InnerXml);
                }
                catch
                {
                    charitableCashContributions = 0.00;
                }
                // These lines assign the backing fields directly. The setters only store the
                // value, so the result matches going through NonCashContributions and
                // ContributionsToCharities.
                this.nonCashContributions = (nonCashCharitableContributions > 0.00);
                this.contributionsToCharities = (charitableCashContributions > 0.00);
            }
        }

        #endregion

        #region Public Properties

        public Boolean MedicalOrDentalExpenses
        {
            get
            {
                return medicalOrDentalExpenses;
            }
            set
            {
                medicalOrDentalExpenses = value;
            }
        }

        public Boolean SalesTax
        {
            get
            {
                return salesTax;
            }
            set
            {
                salesTax = value;
            }
        }

        public Boolean RealEstateOrPersonalPropertyTax
        {
            get
            {
                return realEstateOrPersonalPropertyTax;
            }
            set
            {
                realEstateOrPersonalPropertyTax = value;
            }
        }

        public Boolean ContributionsToCharities
        {
            get
            {
                return contributionsToCharities;
            }
            set
            {
                contributionsToCharities = value;
            }
        }

        public Boolean NonCashContributions
        {
            get
            {
                return nonCashContributions;
            }
            set
            {
                nonCashContributions = value;
            }
        }

        /// <summary>
        /// Backed by the field casualtyLoss, which the constructor sets from the four entries under
        /// Form4684Path.
        /// </summary>
        public Boolean CasualtyLossFromFire
        {
            get
            {
                return casualtyLoss;
            }
            set
            {
                casualtyLoss = value;
            }
        }

        public Boolean PersonalCarOrTruckExpenses
        {
            get
            {
                return personalCarOrTruckExpenses;
            }
            set
            {
                personalCarOrTruckExpenses = value;
            }
        }

        public Boolean UnionDuesOrPurchaseOfWorkUniform
        {
            get
            {
                return unionDuesOrPurchaseOfWorkUniforms;
            }
            set
            {
                unionDuesOrPurchaseOfWorkUniforms = value;
            }
        }

        public Boolean TaxPreparationFeesLastYear
        {
            get
            {
                return taxPreparationFeesLastYear;
            }
            set
            {
                taxPreparationFeesLastYear = value;
            }
        }
        public Boolean SafeDepositBoxFeesLastYear
        {
            get
            {
                return safeDepositBoxFeesLastYear;
            }
            set
            {
                safeDepositBoxFeesLastYear = value;
            }
        }

        public Boolean HomeMortgageInterest
        {
            get
            {
                return homeMortgageInterest;
            }
            set
            {
                homeMortgageInterest = value;
            }
        }


        #endregion


        /// <summary>
        /// Appends one line per true flag, in a fixed order with the casualty flag first. A false
        /// flag adds nothing, so an instance built while no data document was loaded appends
        /// nothing. The casualty flag adds a line from createDeclarationLine. The others add
        /// createDataLine results with value "1" and fields 39, 37, 38, 40 and 41 in turn. The
        /// builder is only touched when some flag is true, so a null jText throws only in that
        /// case.
        /// </summary>
        public override void generateJ(StringBuilder jText)
        {
            if (CasualtyLossFromFire)
            {
                jText.AppendLine(createDeclarationLine(70, 1, 0, 0));
            }
            if (MedicalOrDentalExpenses)
            {
                jText.AppendLine(createDataLine(69, 1, 39, 0, 0, "1"));
            }
            if (HomeMortgageInterest)
            {
                jText.AppendLine(createDataLine(69, 1, 37, 0, 0, "1"));
            }
            if (RealEstateOrPersonalPropertyTax)
            {
                jText.AppendLine(createDataLine(69, 1, 38, 0, 0, "1"));
            }
            if (ContributionsToCharities)
            {
                jText.AppendLine(createDataLine(69, 1, 40, 0, 0, "1"));
            }
            if (NonCashContributions)
            {
                jText.AppendLine(createDataLine(69, 1, 41, 0, 0, "1"));
            }
        }

    }
}
