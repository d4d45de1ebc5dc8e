/*
 * Keeps up to six student slots for education credits and writes them as numbered 396 records;
 * each slot has a first name, last name, SSN, expense text and two flags. The parameterless
 * constructor fills the slots from the first six matches of Form8863Path in
 * InterviewVariables.nav. It sets each slot's flags from the amounts on EntryLINE-27 and
 * EntryLINE-31. The directory constructor instead passes the path of EducationCredits.xml in that
 * directory to the XMLBean base. generateJ reads the slots through the properties, skips empty
 * ones, and picks expense field 26 or 30 from the flags.
 */
using System.Text;
using System.IO;

namespace FenteDor.LorviLin.Interview.Logic
{
    /// <summary>
    /// Each numbered member set, 1 to 6, belongs to one slot, and slot n is read from the nth
    /// Form8863Path element.
    /// </summary>
    class EducationCredits : XMLBean
    {
        /// <summary>
        /// The directory constructor joins this name to the directory to form the path it hands to
        /// XMLBean.
        /// </summary>
        public const string FILE_NAME = "EducationCredits.xml";

        /// <summary>
        /// The string slot fields stay null until the constructor finds the slot's EntryLINE-20A;
        /// generateJ treats null names and expense as empty.
        /// </summary>
        private string aocFirstName1;
        private string aocLastName1;
        private string aocSSN1;
        private string aocFirstName2;
        private string aocLastName2;
        private string aocSSN2;
        private string aocFirstName3;
        private string aocLastName3;
        private string aocSSN3;
        private string aocFirstName4;
        private string aocLastName4;
        private string aocSSN4;
        private string aocFirstName5;
        private string aocLastName5;
        private string aocSSN5;
        private string aocFirstName6;
        private string aocLastName6;
        private string aocSSN6;
        private string expenses1;
        private string expenses2;
        private string expenses3;
        private string expenses4;
        private string expenses5;
        private string expenses6;
        /// <summary>
        /// Once the constructor has read a slot, at most one of its AOC and LLC flags is true,
        /// because LLC is tested only when the line-27 amount is not positive.
        /// </summary>
        private bool aoc1;
        private bool aoc2;
        private bool aoc3;
        private bool aoc4;
        private bool aoc5;
        private bool aoc6;
        private bool llc1;
        private bool llc2;
        private bool llc3;
        private bool llc4;
        private bool llc5;
        private bool llc6;

        /// <summary>
        /// Sets no slot data, so the fields keep their defaults until they are assigned through the
        /// properties.
        /// </summary>
        public EducationCredits(string pDirectoryName): base (Path.Combine(pDirectoryName, FILE_NAME)) { }

        /// <summary>
        /// Fills the slots from the shared navigator in InterviewVariables, so the return document
        /// must be loaded before this runs. It calls the XMLBean base with no arguments.
        /// </summary>
        public EducationCredits()
        {
            #region Populate Form
            // With no data document or no Form8863Path match, every slot stays empty and generateJ
            // writes no 396 record.
            if (InterviewVariables.dataDocument != null && InterviewVariables.nav.Select(Properties.Settings.Default.Form8863Path).Count > 0)
            {
                // Only EntryLINE-20A decides whether the slot exists. 20B, 21 and 27 are read
                // through InnerXml directly, so they must be present in the same element, or a
                // NullReferenceException follows.
                if (InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "/EntryLINE-20A") != null)
                {
                    AocFirstName1 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "/EntryLINE-20A").InnerXml;
                    AocLastName1 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "/EntryLINE-20B").InnerXml;
                    AocSSN1 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "/EntryLINE-21").InnerXml;

                    // Both flags are cleared first so that the result depends only on the amounts
                    // read below.
                    AOC1 = false;
                    LLC1 = false;

                    Expenses1 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "/EntryLINE-27").InnerXml;

                    long expenses = 0;
                    long.TryParse(Expenses1, out expenses);

                    if (expenses > 0)
                    {
                        AOC1 = true;
                    }
                    else
                    {
                        Expenses1 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "/EntryLINE-31").InnerXml;
                        long.TryParse(Expenses1, out expenses);

                        if (expenses > 0)
                        {
                            LLC1 = true;
                        }
                    }
                }

                if (InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[2]/EntryLINE-20A") != null)
                {
                    AocFirstName2 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[2]/EntryLINE-20A").InnerXml;
                    AocLastName2 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[2]/EntryLINE-20B").InnerXml;
                    AocSSN2 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[2]/EntryLINE-21").InnerXml;

                    AOC2 = false;
                    LLC2 = false;

                    Expenses2 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[2]/EntryLINE-27").InnerXml;

                    long expenses = 0;
                    long.TryParse(Expenses2, out expenses);

                    if (expenses > 0)
                    {
                        AOC2 = true;
                    }
                    else
                    {
                        Expenses2 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[2]/EntryLINE-31").InnerXml;
                        long.TryParse(Expenses2, out expenses);

                        if (expenses > 0)
                        {
                            LLC2 = true;
                        }
                    }
                }

                // Slot 3 follows the same steps with position [3].
                if (InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[3]/EntryLINE-20A") != null)
                {
                    AocFirstName3 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[3]/EntryLINE-20A").InnerXml;
                    AocLastName3 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[3]/EntryLINE-20B").InnerXml;
                    AocSSN3 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[3]/EntryLINE-21").InnerXml;

                    AOC3 = false;
                    LLC3 = false;

                    Expenses3 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[3]/EntryLINE-27").InnerXml;

                    long expenses = 0;
                    long.TryParse(Expenses3, out expenses);

                    if (expenses > 0)
                    {
                        AOC3 = true;
                    }
                    else
                    {
                        Expenses3 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[3]/EntryLINE-31").InnerXml;
                        long.TryParse(Expenses3, out expenses);

                        if (expenses > 0)
                        {
                            LLC3 = true;
                        }
                    }
                }

                // Each slot is tested on its own, so slot 4 can be filled while slot 3 is empty;
                // generateJ then numbers the written records without a gap.
                if (InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[4]/EntryLINE-20A") != null)
                {
                    AocFirstName4 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[4]/EntryLINE-20A").InnerXml;
                    AocLastName4 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[4]/EntryLINE-20B").InnerXml;
                    AocSSN4 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[4]/EntryLINE-21").InnerXml;

                    AOC4 = false;
                    LLC4 = false;

                    Expenses4 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[4]/EntryLINE-27").InnerXml;

                    long expenses = 0;
                    long.TryParse(Expenses4, out expenses);

                    if (expenses > 0)
                    {
                        AOC4 = true;
                    }
                    else
                    {
                        Expenses4 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[4]/EntryLINE-31").InnerXml;
                        long.TryParse(Expenses4, out expenses);

                        if (expenses > 0)
                        {
                            LLC4 = true;
                        }
                    }
                }

                if (InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[5]/EntryLINE-20A") != null)
                {
                    AocFirstName5 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[5]/EntryLINE-20A").InnerXml;
                    AocLastName5 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[5]/EntryLINE-20B").InnerXml;
                    AocSSN5 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[5]/EntryLINE-21").InnerXml;

                    AOC5 = false;
                    LLC5 = false;

                    Expenses5 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[5]/EntryLINE-27").InnerXml;

                    long expenses = 0;
                    long.TryParse(Expenses5, out expenses);

                    if (expenses > 0)
                    {
                        AOC5 = true;
                    }
                    else
                    {
                        Expenses5 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[5]/EntryLINE-31").InnerXml;
                        long.TryParse(Expenses5, out expenses);

                        if (expenses > 0)
                        {
                            LLC5 = true;
                        }
                    }
                }

                // This is the sixth and last slot, so a seventh Form8863Path element is never read
                // by this class.
                if (InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[6]/EntryLINE-20A") != null)
                {
                    AocFirstName6 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[6]/EntryLINE-20A").InnerXml;
                    AocLastName6 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[6]/EntryLINE-20B").InnerXml;
                    AocSSN6 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[6]/EntryLINE-21").InnerXml;

                    AOC6 = false;
                    LLC6 = false;

                    Expenses6 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[6]/EntryLINE-27").InnerXml;

                    long expenses = 0;
                    long.TryParse(Expenses6, out expenses);

                    if (expenses > 0)
                    {
                        AOC6 = true;
                    }
                    else
                    {
                        Expenses6 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.Form8863Path + "[6]/EntryLINE-31").InnerXml;
                        long.TryParse(Expenses6, out expenses);

                        if (expenses > 0)
                        {
                            LLC6 = true;
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Plain accessors over the slot fields. The constructor writes through them and generateJ
        /// reads through them, so any logic added here affects both.
        /// </summary>
        public string AocFirstName1
        {
            get { return aocFirstName1; }
            set { aocFirstName1 = value; }
        }

        public string AocFirstName2
        {
            get { return aocFirstName2; }
            set { aocFirstName2 = value; }
        }

        public string AocFirstName3
        {
            get { return aocFirstName3; }
            set { aocFirstName3 = value; }
        }

        public string AocFirstName4
        {
            get { return aocFirstName4; }
            set { aocFirstName4 = value; }
        }

        public string AocFirstName5
        {
            get { return aocFirstName5; }
            set { aocFirstName5 = value; }
        }

        public string AocFirstName6
        {
            get { return aocFirstName6; }
            set { aocFirstName6 = value; }
        }

        public string AocLastName1
        {
            get { return aocLastName1; }
            set { aocLastName1 = value; }
        }

        public string AocLastName2
        {
            get { return aocLastName2; }
            set { aocLastName2 = value; }
        }

        public string AocLastName3
        {
            get { return aocLastName3; }
            set { aocLastName3 = value; }
        }

        public string AocLastName4
        {
            get { return aocLastName4; }
            set { aocLastName4 = value; }
        }

        public string AocLastName5
        {
            get { return aocLastName5; }
            set { aocLastName5 = value; }
        }

        public string AocLastName6
        {
            get { return aocLastName6; }
            set { aocLastName6 = value; }
        }

        public string AocSSN1
        {
            get { return aocSSN1; }
            set { aocSSN1 = value; }
        }

        public string AocSSN2
        {
            get { return aocSSN2; }
            set { aocSSN2 = value; }
        }

        public string AocSSN3
        {
            get { return aocSSN3; }
            set { aocSSN3 = value; }
        }

        public string AocSSN4
        {
            get { return aocSSN4; }
            set { aocSSN4 = value; }
        }

        public string AocSSN5
        {
            get { return aocSSN5; }
            set { aocSSN5 = value; }
        }

        public string AocSSN6
        {
            get { return aocSSN6; }
            set { aocSSN6 = value; }
        }

        /// <summary>
        /// Holds the amount as the raw text read from the return, not the parsed number, and
        /// generateJ writes that text unchanged.
        /// </summary>
        public string Expenses1
        {
            get { return expenses1; }
            set { expenses1 = value; }
        }

        public string Expenses2
        {
            get { return expenses2; }
            set { expenses2 = value; }
        }

        public string Expenses3
        {
            get { return expenses3; }
            set { expenses3 = value; }
        }

        public string Expenses4
        {
            get { return expenses4; }
            set { expenses4 = value; }
        }

        public string Expenses5
        {
            get { return expenses5; }
            set { expenses5 = value; }
        }

        public string Expenses6
        {
            get { return expenses6; }
            set { expenses6 = value; }
        }

        /// <summary>
        /// The AOC and LLC flags pick which expense field generateJ writes. When both are false,
        /// the expense text is not written even if it is non-empty.
        /// </summary>
        public bool AOC1
        {
            get { return aoc1; }
            set { aoc1 = value; }
        }

        public bool AOC2
        {
            get { return aoc2; }
            set { aoc2 = value; }
        }

        public bool AOC3
        {
            get { return aoc3; }
            set { aoc3 = value; }
        }

        public bool AOC4
        {
            get { return aoc4; }
            set { aoc4 = value; }
        }

        public bool AOC5
        {
            get { return aoc5; }
            set { aoc5 = value; }
        }

        public bool AOC6
        {
            get { return aoc6; }
            set { aoc6 = value; }
        }

        public bool LLC1
        {
            get { return llc1; }
            set { llc1 = value; }
        }

        public bool LLC2
        {
            get { return llc2; }
            set { llc2 = value; }
        }

        public bool LLC3
        {
            get { return llc3; }
            set { llc3 = value; }
        }

        public bool LLC4
        {
            get { return llc4; }
            set { llc4 = value; }
        }

        public bool LLC5
        {
            get { return llc5; }
            set { llc5 = value; }
        }

        public bool LLC6
        {
            get { return llc6; }
            set { llc6 = value; }
        }

        /// <summary>
        /// Appends one 396 record for each non-empty slot, in slot order, and numbers them with c
        /// from 1 so that skipped slots leave no gap. With only slots 2 and 5 filled, slot 2
        /// becomes record 1 and slot 5 becomes record 2. Each record gets a declaration line, then
        /// data lines for fields 3, 4 and 5, then at most one expense field.
        /// </summary>
        public override void generateJ(StringBuilder jText)
        {
            // Educational credits
            int c = 0;

            // A slot is written if any of name, SSN or expense is non-empty. A null SSN counts
            // as empty, so a slot never filled from the return writes no record.
            if (!string.IsNullOrEmpty(this.AocFirstName1) || !string.IsNullOrEmpty(this.AocLastName1) || !string.IsNullOrEmpty((this.AocSSN1 ?? "").Replace("-", "").Trim()) || !string.IsNullOrEmpty(this.Expenses1))
            {
                // c is raised before the declaration so that the first written slot is numbered 1
                // and every data line below carries the same number as its declaration.
                c++;

                // Create record 396
                jText.AppendLine(createDeclarationLine(396, c, 0, 0));

                // Add fields
                createDataLine(jText, 396, c, 3, 0, 0, this.AocFirstName1);
                // The createDataLine overload that takes jText is called without using any result,
                // unlike createDeclarationLine, whose string is appended by the caller.
                createDataLine(jText, 396, c, 4, 0, 0, this.AocLastName1);
                // The SSN is written as stored, dashes included; dashes are stripped only for the
                // emptiness test above.
                createDataLine(jText, 396, c, 5, 0, 0, this.AocSSN1);
                // The expense text goes to field 26 when AOC1 is set and to field 30 when only
                // LLC1 is set. It is left out when neither flag is set.
                if (AOC1) { createDataLine(jText, 396, c, 26, 0, 0, this.Expenses1); }
                else if (LLC1) { createDataLine(jText, 396, c, 30, 0, 0, this.Expenses1); }
            }

            // Slot 2 is tested like slot 1. With both names and the expense empty, an SSN of only
            // dashes and spaces such as " - - " counts as empty and the slot is skipped. A slot
            // whose expense text is "0" still passes, because only empty text is skipped.
            if (!string.IsNullOrEmpty(this.AocFirstName2) || !string.IsNullOrEmpty(this.AocLastName2) || !string.IsNullOrEmpty((this.AocSSN2 ?? "").Replace("-", "").Trim()) || !string.IsNullOrEmpty(this.Expenses2))
            {
                // c continues from slot 1, so this is record 2 only when slot 1 was written.
                c++;

                // Create record 396
                jText.AppendLine(createDeclarationLine(396, c, 0, 0));

                // Add fields
                createDataLine(jText, 396, c, 3, 0, 0, this.AocFirstName2);
                createDataLine(jText, 396, c, 4, 0, 0, this.AocLastName2);
                createDataLine(jText, 396, c, 5, 0, 0, this.AocSSN2);
                if (AOC2) { createDataLine(jText, 396, c, 26, 0, 0, this.Expenses2); }
                else if (LLC2) { createDataLine(jText, 396, c, 30, 0, 0, this.Expenses2); }
            }

            // Slot 3 uses the same test and the same fields as slot 1.
            if (!string.IsNullOrEmpty(this.AocFirstName3) || !string.IsNullOrEmpty(this.AocLastName3) || !string.IsNullOrEmpty((this.AocSSN3 ?? "").Replace("-", "").Trim()) || !string.IsNullOrEmpty(this.Expenses3))
            {
                c++;

                // Create record 396
                jText.AppendLine(createDeclarationLine(396, c, 0, 0));

                // Add fields
                createDataLine(jText, 396, c, 3, 0, 0, this.AocFirstName3);
                createDataLine(jText, 396, c, 4, 0, 0, this.AocLastName3);
                createDataLine(jText, 396, c, 5, 0, 0, this.AocSSN3);
                if (AOC3) { createDataLine(jText, 396, c, 26, 0, 0, this.Expenses3); }
                else if (LLC3) { createDataLine(jText, 396, c, 30, 0, 0, this.Expenses3); }
            }

            // Slots 4 to 6 repeat the pattern, and each record number equals the count of
            // non-empty slots so far.
            if (!string.IsNullOrEmpty(this.AocFirstName4) || !string.IsNullOrEmpty(this.AocLastName4) || !string.IsNullOrEmpty((this.AocSSN4 ?? "").Replace("-", "").Trim()) || !string.IsNullOrEmpty(this.Expenses4))
            {
                c++;

                // Create record 396
                jText.AppendLine(createDeclarationLine(396, c, 0, 0));

                // Add fields
                createDataLine(jText, 396, c, 3, 0, 0, this.AocFirstName4);
                createDataLine(jText, 396, c, 4, 0, 0, this.AocLastName4);
                createDataLine(jText, 396, c, 5, 0, 0, this.AocSSN4);
                if (AOC4) { createDataLine(jText, 396, c, 26, 0, 0, this.Expenses4); }
                else if (LLC4) { createDataLine(jText, 396, c, 30, 0, 0, this.Expenses4); }
            }

            if (!string.IsNullOrEmpty(this.AocFirstName5) || !string.IsNullOrEmpty(this.AocLastName5) || !string.IsNullOrEmpty((this.AocSSN5 ?? "").Replace("-", "").Trim()) || !string.IsNullOrEmpty(this.Expenses5))
            {
                c++;

                // Create record 396
                jText.AppendLine(createDeclarationLine(396, c, 0, 0));

                // Add fields
                createDataLine(jText, 396, c, 3, 0, 0, this.AocFirstName5);
                createDataLine(jText, 396, c, 4, 0, 0, this.AocLastName5);
                createDataLine(jText, 396, c, 5, 0, 0, this.AocSSN5);
                // The slot 5 expense field is chosen by AOC5 and LLC5, as for slot 1.
                if (AOC5) { createDataLine(jText, 396, c, 26, 0, 0, this.Expenses5); }
                else if (LLC5) { createDataLine(jText, 396, c, 30, 0, 0, this.Expenses5); } }

            if (!string.IsNullOrEmpty(this.AocFirstName6) || !string.IsNullOrEmpty(this.AocLastName6) || !string.IsNullOrEmpty((this.AocSSN6 ?? "").Replace("-", "").Trim()) || !string.IsNullOrEmpty(this.Expenses6))
            {
                c++;

                // Create record 396
                jText.AppendLine(createDeclarationLine(396, c, 0, 0));

                // Add fields
                createDataLine(jText, 396, c, 3, 0, 0, this.AocFirstName6);
                createDataLine(jText, 396, c, 4, 0, 0, this.AocLastName6);
                createDataLine(jText, 396, c, 5, 0, 0, this.AocSSN6);
                // Slot 6 is the last record this method can write, so c never exceeds 6.
                if (AOC6) { createDataLine(jText, 396, c, 26, 0, 0, this.Expenses6); }
                else if (LLC6) { createDataLine(jText, 396, c, 30, 0, 0, this.Expenses6); }
            }
        }
    }
}
