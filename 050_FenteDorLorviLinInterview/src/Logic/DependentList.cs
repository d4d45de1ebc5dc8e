/*
 * Writes the output lines for up to four dependents held in Dependent1 to Dependent4. Neither
 * constructor creates those objects, and generateJ dereferences each one, so a caller must assign
 * all four before calling it. generateJ repeats the same steps for every slot, each with its own
 * field numbers. A slot is written only when its FirstName has text, and its details go to
 * createDataLine with 21 as the first number. The first three slots also write their Claimed or
 * QualifiesEIC state with 95 as the first number. One declaration line is added the first time any
 * dependent has DependentCare set.
 */
using System;
using System.Text;
using Microsoft.Win32;
using System.Xml.XPath;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.Validation;
using FenteDor.LorviLin.Interview.Properties;

namespace FenteDor.LorviLin.Interview.Logic
{
    class DependentList : XMLBean
    {
        #region Constants

        public const String FILE_NAME = "Address.xml";
       
        #endregion

        #region Constructors

        public DependentList(string pDirectoryName) : base(System.IO.Path.Combine(pDirectoryName, FILE_NAME)) { }

        /// <summary>
        /// Reads nothing and creates no DependentDetail objects, so all four slots start null.
        /// </summary>
        public DependentList()
            : base()
        {

        }

        #endregion

        #region Instance Variables

        /// <summary>
        /// generateJ dereferences every slot, so each must hold a DependentDetail even when that
        /// slot has no dependent. An unread DependentDetail, with null FirstName, is enough.
        /// </summary>
        private DependentDetail dependent1;
        private DependentDetail dependent2;
        private DependentDetail dependent3;
        private DependentDetail dependent4;

        #endregion

        #region Dependent Properties

        public DependentDetail Dependent1
        {
            get
            {
                return dependent1;
            }
            set
            {
                dependent1 = value;
            }
        }

        public DependentDetail Dependent2
        {
            get
            {
                return dependent2;
            }
            set
            {
                dependent2 = value;
            }
        }

        public DependentDetail Dependent3
        {
            get
            {
                return dependent3;
            }
            set
            {
                dependent3 = value;
            }
        }

        public DependentDetail Dependent4
        {
            get
            {
                return dependent4;
            }
            set
            {
                dependent4 = value;
            }
        }

        #endregion

        /// <summary>
        /// createDataLine is handed jText itself here, whereas Deductions appends the string it
        /// returns; declaration lines are still appended by hand. anyDependentCare is shared by all
        /// four slots, so the declaration appears at most once. If only dependents 2 and 3 have
        /// care set, it is added while writing dependent 2 and skipped for dependent 3.
        /// </summary>
        public override void generateJ(StringBuilder jText)
        {
            Boolean anyDependentCare = false;
            // A slot whose constructor found no first name has a null FirstName and is skipped
            // entirely. For a listed dependent, LastName and SocialSecurityNo are written without
            // any null check.
            if (!String.IsNullOrEmpty(dependent1.FirstName)) 
            {		
                createDataLine(jText, 21, 1, 35, 0, 0, dependent1.FirstName);		
                createDataLine(jText, 21, 1, 36, 0, 0, dependent1.LastName);		
                // DateOfBirth is DateTime.MinValue when the birth-date entry was empty, and
                // TWIValidate.isValidDate decides whether it is written. In the custom format, "/"
                // becomes the current culture's date separator.
                if (TWIValidate.isValidDate(dependent1.DateOfBirth)) 
                {
                    createDataLine(jText, 21, 1, 37, 0, 0, dependent1.DateOfBirth.ToString("MM/dd/yyyy"));		
                }
                createDataLine(jText, 21, 1, 38, 0, 0, dependent1.SocialSecurityNo);		
                // Only null is filtered out here. An empty Relationship or MonthsInHome read from
                // an existing entry is still written.
                if (dependent1.Relationship != null)
                {	
                    createDataLine(jText, 21, 1, 39, 0, 0, dependent1.Relationship);		
                }
                if (dependent1.MonthsInHome != null)
                {	
                    createDataLine(jText, 21, 1, 40, 0, 0, dependent1.MonthsInHome);		
                }
                if (dependent1.DependentCare) {
                    if (!anyDependentCare)
                    {
                        jText.AppendLine(createDeclarationLine(58, 1, 0, 0));
                        anyDependentCare = true;
                    }
                }

                // Claimed takes priority over QualifiesEIC. If both are true, "1" is written; if
                // only QualifiesEIC is true, "2" is written; if neither is, no line is added.
                if (dependent1.Claimed)
                {
                    createDataLine(jText, 95, 1, 48, 0, 0, "1");
                }
                else if (dependent1.QualifiesEIC)
                {
                    createDataLine(jText, 95, 1, 48, 0, 0, "2");
                }
                
                // Written for every listed dependent whatever the flag's value. BoolToString
                // receives "X" and the flag and supplies the text.
                createDataLine(jText, 21, 1, 170, 0, 0, BoolToString("X",dependent1.DependentCare));		
                // Only a code of two or more characters is written, and only its first character.
                // "QC" gives "Q", while "Q" alone writes nothing.
                if (dependent1.Code != null && dependent1.Code.Length > 1)
                {	
                    createDataLine(jText, 21, 1, 152, 0, 0, dependent1.Code.Substring(0, 1), true);		
                }
                createDataLine(jText, 21, 1, 146, 0, 0, BoolToString("X",dependent1.QualifiesEIC));		
            }		
            // Follows the same steps as dependent 1, using fields 41 to 46, 171, 153 and 147, and
            // 46 under 95. Here the 171 line comes before the declaration check, so its place in
            // the output differs from slot 1.
            if (!String.IsNullOrEmpty(dependent2.FirstName)) 
            {		
                createDataLine(jText, 21, 1, 41, 0, 0, dependent2.FirstName);		
                createDataLine(jText, 21, 1, 42, 0, 0, dependent2.LastName);		
                if (TWIValidate.isValidDate(dependent2.DateOfBirth)) 
                {
                    createDataLine(jText, 21, 1, 43, 0, 0, dependent2.DateOfBirth.ToString("MM/dd/yyyy"));		
                }
                createDataLine(jText, 21, 1, 44, 0, 0, dependent2.SocialSecurityNo);		
                if (dependent2.Relationship != null)
                {	
                    createDataLine(jText, 21, 1, 45, 0, 0, dependent2.Relationship);		
                }
                if (dependent2.MonthsInHome != null)
                {	
                    createDataLine(jText, 21, 1, 46, 0, 0, dependent2.MonthsInHome);		
                }
                createDataLine(jText, 21, 1, 171, 0, 0, BoolToString("X",dependent2.DependentCare));		
                if (dependent2.DependentCare)
                {
                    if (!anyDependentCare)
                    {
                        jText.AppendLine(createDeclarationLine(58, 1, 0, 0));
                        anyDependentCare = true;
                    }
                }

                if (dependent2.Claimed)
                {
                    createDataLine(jText, 95, 1, 46, 0, 0, "1");
                }
                else if (dependent2.QualifiesEIC)
                {
                    createDataLine(jText, 95, 1, 46, 0, 0, "2");
                }


                if (dependent2.Code != null && dependent2.Code.Length > 1)
                {	
                    createDataLine(jText, 21, 1, 153, 0, 0, dependent2.Code.Substring(0, 1), true);		
                }
                createDataLine(jText, 21, 1, 147, 0, 0, BoolToString("X",dependent2.QualifiesEIC));		
            }
            // Dependent 3 uses fields 47 to 52, 172, 154 and 148, and 98 under 95.
            if (!String.IsNullOrEmpty(dependent3.FirstName)) 
            {		
                createDataLine(jText, 21, 1, 47, 0, 0, dependent3.FirstName);		
                createDataLine(jText, 21, 1, 48, 0, 0, dependent3.LastName);		
                if (TWIValidate.isValidDate(dependent3.DateOfBirth)) 
                {
                    createDataLine(jText, 21, 1, 49, 0, 0, dependent3.DateOfBirth.ToString("MM/dd/yyyy"));		
                }
                createDataLine(jText, 21, 1, 50, 0, 0, dependent3.SocialSecurityNo);		
                if (dependent3.Relationship != null)
                {	
                    createDataLine(jText, 21, 1, 51, 0, 0, dependent3.Relationship);		
                }
                if (dependent3.MonthsInHome != null)
                {	
                    createDataLine(jText, 21, 1, 52, 0, 0, dependent3.MonthsInHome);		
                }
                createDataLine(jText, 21, 1, 172, 0, 0, BoolToString("X",dependent3.DependentCare));		
                if (dependent3.DependentCare)
                {
                    if (!anyDependentCare)
                    {
                        jText.AppendLine(createDeclarationLine(58, 1, 0, 0));
                        anyDependentCare = true;
                    }
                }

                if (dependent3.Claimed)
                {
                    createDataLine(jText, 95, 1, 98, 0, 0, "1");
                }
                else if (dependent3.QualifiesEIC)
                {
                    createDataLine(jText, 95, 1, 98, 0, 0, "2");
                }

                if (dependent3.Code != null && dependent3.Code.Length > 1)
                {	
                    createDataLine(jText, 21, 1, 154, 0, 0, dependent3.Code.Substring(0, 1), true);		
                }
                createDataLine(jText, 21, 1, 148, 0, 0, BoolToString("X",dependent3.QualifiesEIC));		
            }		
            // Dependent 4 uses fields 54 to 59, then 173, 155 and 149.
            if (!String.IsNullOrEmpty(dependent4.FirstName)) 
            {		
                createDataLine(jText, 21, 1, 54, 0, 0, dependent4.FirstName);		
                createDataLine(jText, 21, 1, 55, 0, 0, dependent4.LastName);		
                if (TWIValidate.isValidDate(dependent4.DateOfBirth)) 
                {
                    createDataLine(jText, 21, 1, 56, 0, 0, dependent4.DateOfBirth.ToString("MM/dd/yyyy"));		
                }
                createDataLine(jText, 21, 1, 57, 0, 0, dependent4.SocialSecurityNo);		        
                if (dependent4.Relationship != null)
                {	
                    createDataLine(jText, 21, 1, 58, 0, 0, dependent4.Relationship);		
                }
                if (dependent4.MonthsInHome != null)
                {	
                    createDataLine(jText, 21, 1, 59, 0, 0, dependent4.MonthsInHome);		
                }
                createDataLine(jText, 21, 1, 173, 0, 0, BoolToString("X",dependent4.DependentCare));		
                if (dependent4.DependentCare)
                {
                    if (!anyDependentCare)
                    {
                        jText.AppendLine(createDeclarationLine(58, 1, 0, 0));
                        anyDependentCare = true;
                    }
                }
                if (dependent4.Code != null && dependent4.Code.Length > 1)
                {	
                    createDataLine(jText, 21, 1, 155, 0, 0, dependent4.Code.Substring(0, 1), true);		
                }
                createDataLine(jText, 21, 1, 149, 0, 0, BoolToString("X",dependent4.QualifiesEIC));		
            }		
        }
    }
}
