/*
 * Holds one dependent's details, filled from the shared interview document for a single person
 * slot. The constructor appends the slot letter to each entry name under
 * Settings.Default.FormMainSheetPath. It reads the names, birth date, SSN, relationship, months,
 * code and two flags, but only when that slot's first-name entry has text. DependentList later
 * reads these properties to write its lines. DependentList skips any slot whose FirstName is null
 * or empty, which is exactly what an unread slot leaves behind.
 */
#region Imports

using System;
using Microsoft.Win32;
using FenteDor.LorviLin.Interview.Properties;
using System.Xml.XPath;

#endregion

namespace FenteDor.LorviLin.Interview.Logic
{
    class DependentDetail: XMLBean
    {

        #region Constants

        public const String FILE_NAME = "DependentDetail.xml";

        #endregion

        #region Instance Variables

        private String firstName;
        private String lastName;
        private DateTime dateOfBirth;
        private String socialSecurityNo;
        private String relationship;
        private String monthsInHome;
        private String code;
        private Boolean qualifiesEIC;
        private Boolean childCreditTax;
        private Boolean dependentCare;
        private Boolean usCitizen;
        private Boolean studentorTotallyDisabled;
        private Boolean provideSupport;
        private Boolean claimed;
        private Boolean jointReturn;
        private Boolean singleOnDec31;
        private Boolean receivedMoreThanThresholdIncome;

        #endregion

        #region Constructor

        /// <summary>
        /// personIdentifier is appended to every entry name, so 'B' reads Entry1STB, EntryLASTB and
        /// so on. Dependents walks the letters 'A' to 'D' in the same way. No path is passed, so
        /// XMLBean's parameterless constructor runs first.
        /// </summary>
        public DependentDetail(Char personIdentifier) 
        {
            if (InterviewVariables.dataDocument != null)
            {
                // When no node matches, Count is 0 (Current would still be the navigator's start,
                // whose Value is not this entry's text), so the slot counts as unused.
                XPathNodeIterator ndiIter = InterviewVariables.nav.Select(Settings.Default.FormMainSheetPath + "/Entry1ST" + personIdentifier);
                ndiIter.MoveNext();
                if (ndiIter.Count > 0 && ndiIter.Current.Value != "")
                {
                    // Reads the same entry again, this time as InnerXml, which keeps any markup
                    // inside the element. The test above used the node's Value text instead.
                    this.FirstName = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMainSheetPath + "/Entry1ST" + personIdentifier).InnerXml;
                    // These reads have no try. If any entry after the first name is missing,
                    // SelectSingleNode returns null and .InnerXml throws out of the constructor.
                    this.LastName = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMainSheetPath + "/EntryLAST" + personIdentifier).InnerXml;

                    String personIdentifierDateOfBirth = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMainSheetPath + "/EntryDOB" + personIdentifier).InnerXml;
                    // An empty birth-date entry leaves DateOfBirth at DateTime.MinValue.
                    // DependentList passes that value to TWIValidate.isValidDate before writing
                    // any date.
                    if (personIdentifierDateOfBirth != String.Empty)
                    {
                        // Convert.ToDateTime parses with the current culture. Text it cannot read
                        // throws FormatException to the caller, since nothing here catches it.
                        this.DateOfBirth = Convert.ToDateTime(personIdentifierDateOfBirth);
                    }
                    this.SocialSecurityNo = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMainSheetPath + "/EntrySSN" + personIdentifier).InnerXml;
                    this.Relationship = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMainSheetPath + "/EntryREL" + personIdentifier).InnerXml;
                    this.MonthsInHome = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMainSheetPath + "/EntryMOS" + personIdentifier).InnerXml;
                    // Boolean.TryParse accepts only "True" or "False" text in any case; "1", "X"
                    // or an empty entry leaves the flag false.
                    Boolean.TryParse(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMainSheetPath + "/EntryDC" + personIdentifier).InnerXml, out dependentCare);
                    // Code is stored whole. DependentList writes only its first character, and
                    // only when the code has at least two characters.
                    this.Code = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMainSheetPath + "/EntryDEP" + personIdentifier).InnerXml;

                    // As with dependentCare just above, the out argument writes the backing field
                    // directly and bypasses the QualifiesEIC setter.
                    Boolean.TryParse(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMainSheetPath + "/EntryEIC" + personIdentifier).InnerXml, out qualifiesEIC);
                }
            }
        }

        #endregion

        #region Properties

        public String FirstName
        {
            get
            {
                return firstName;
            }
            set
            {
                firstName = value;
            }
        }

        public String LastName
        {
            get
            {
                return lastName;
            }
            set
            {
                lastName = value;
            }
        }

        public DateTime DateOfBirth
        {
            get
            {
                return dateOfBirth;
            }
            set
            {
                dateOfBirth = value;
            }
        }

        public String SocialSecurityNo
        {
            get
            {
                return socialSecurityNo;
            }
            set
            {
                socialSecurityNo = value;
            }
        }

        public String Relationship
        {
            get
            {
                return relationship;
            }
            set
            {
                relationship = value;
            }
        }

        public String MonthsInHome
        {
            get
            {
                return monthsInHome;
            }
            set
            {
                monthsInHome = value;
            }
        }

        public String Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }

        public Boolean QualifiesEIC
        {
            get
            {
                return qualifiesEIC;
            }
            set
            {
                qualifiesEIC = value;
            }
        }

        public Boolean ChildCreditTax
        {
            get
            {
                return childCreditTax;
            }
            set
            {
                childCreditTax = value;
            }
        }

        public Boolean DependentCare
        {
            get
            {
                return dependentCare;
            }
            set
            {
                dependentCare = value;
            }
        }

        public Boolean USCitizen
        {
            get
            {
                return usCitizen;
            }
            set
            {
                usCitizen = value;
            }
        }

        public Boolean StudentorTotallyDisabled
        {
            get
            {
                return studentorTotallyDisabled;
            }
            set
            {
                studentorTotallyDisabled = value;
            }
        }

        public Boolean Claimed
        {
            get
            {
                return claimed;
            }
            set
            {
                claimed = value;
            }
        }

        public Boolean JointReturn
        {
            get
            {
                return jointReturn;
            }
            set
            {
                jointReturn = value;
            }
        }

        public Boolean ProvidedSupport
        {
            get
            {
                return provideSupport;
            }
            set
            {
                provideSupport = value;
            }
        }

        public Boolean SingleOnDec31
        {
            get
            {
                return singleOnDec31;
            }
            set
            {
                singleOnDec31 = value;
            }
        }

        public Boolean ReceivedMoreThanThresholdIncome
        {
            get
            {
                return receivedMoreThanThresholdIncome;
            }
            set
            {
                receivedMoreThanThresholdIncome = value;
            }
        }

        #endregion
    }
}
