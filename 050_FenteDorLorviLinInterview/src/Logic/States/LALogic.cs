/*
 * Reads the LA interview answers from the shared XPath navigator in InterviewVariables into typed
 * properties, then writes them out as numbered data lines into a caller's StringBuilder. All
 * reading happens in the constructor, from the pages named by Settings.Default (Page1, PageW,
 * Page7 and Page4). The constructor turns text into dates, keeps amounts as raw strings, and
 * reduces groups of checkboxes to small integer codes. generateJ reads only the properties, so
 * values assigned after construction also reach the output. It writes one declaration line and
 * then a data line for every field, with an empty value for a date that fails validation.
 */
using System;
using System.Text;
using FenteDor.LorviLin.Interview.Logic.Validation;
using FenteDor.LorviLin.Interview.Properties;

namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// Inherits XMLBean and overrides generateJ; the createDeclarationLine, createDataLine and
    /// BoolToString helpers it calls come from the base class.
    /// </summary>
    public class LALogic : XMLBean
    {
        #region Constants
        public const string FILE_NAME = "LA.xml";
        #endregion

        #region Properties

        #region Personal Information
        /// <summary>
        /// NameChanged is filled from the CHGNAME entry in the constructor; AddressChanged gets its
        /// value only through its setter.
        /// </summary>
        public bool NameChanged { get; set; }
        public bool AddressChanged { get; set; }
        #endregion

        #region Exemptions (25400E24-31)
        /// <summary>
        /// An empty XML entry leaves the date at default(DateTime), that is DateTime.MinValue;
        /// generateJ then relies on TWIValidate.isValidDate to decide whether to write the date or
        /// an empty field.
        /// </summary>
        public DateTime DateRetiredLSE { get; set; }
        public DateTime DateRetiredSpouseLSE { get; set; }
        public DateTime DateRetiredLST { get; set; }
        public DateTime DateRetiredSpouseLST { get; set; }
        public DateTime DateRetiredFRB { get; set; }
        public DateTime DateRetiredSpouseFRB { get; set; }
        public DateTime DateRetiredRRB { get; set; }
        public DateTime DateRetiredSpouseRRB { get; set; }
        #endregion

        #region Personal Deductions (25400E32-63)
        /// <summary>
        /// These amounts keep the XML text exactly as stored, including any "$" or "£". Those
        /// symbols are removed only when generateJ writes the line.
        /// </summary>
        public string NativeAmerican { get; set; }
        public string MilitaryPayEarned { get; set; }
        public string AmountOfGrants { get; set; }
        public string Volunteer { get; set; }
        public string Firefighter { get; set; }
        public string VoluntaryRetrofit { get; set; }
        /// <summary>
        /// Code 0 means no box in the G-2A row (or G-2B for the spouse) is checked. Codes 1 to 3
        /// are the position of the first checked box among the suffixes B, C and D.
        /// </summary>
        public int AreDeafLostALimbOrIncapacitated { get; set; }
        public int SpIsDeafLostALimbOrIncapacitated { get; set; }
        /// <summary>
        /// The six per-person codes cover suffixes A to F. 0 means none, 1 DEAF, 2 LOL, 3 MI and 4
        /// BLD; if several are checked, the highest code wins (see the loop in the constructor).
        /// </summary>
        public int FirstDeafLostALimbIncapacitatedOrBlind { get; set; }
        public int SecondDeafLostALimbIncapacitatedOrBlind { get; set; }
        public int ThirdDeafLostALimbIncapacitatedOrBlind { get; set; }
        public int FourthDeafLostALimbIncapacitatedOrBlind { get; set; }
        public int FifthDeafLostALimbIncapacitatedOrBlind { get; set; }
        public int SixthDeafLostALimbIncapacitatedOrBlind { get; set; }
        #endregion
        

        #region Efile You or Your Spouse
        /// <summary>
        /// Read from the EF-Y entry on Page4 inside the constructor's per-person loop.
        /// </summary>
        public bool DoYouWantToEfile { get; set; }

        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// Does all loading here, so properties keep their defaults (false, MinValue, null, 0) when
        /// the guard fails. Convert.ToBoolean accepts only "True" or "False" text,
        /// case-insensitively, so an empty or other checkbox value throws FormatException.
        /// </summary>
        public LALogic()
        {
            // Only the data document and the Page1 node are checked up front. Every later
            // SelectSingleNode call, including those on PageW, Page7 and Page4, assumes its node
            // exists before reading InnerXml.
            if (InterviewVariables.dataDocument != null && InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540Page1) != null)
            {
                NameChanged = Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540Page1 + @"/EntryCHGNAME").InnerXml);

                // Each date is parsed only when its entry is non-empty. Convert.ToDateTime uses
                // the current culture, and non-empty text it cannot parse throws FormatException.
                string _DateRetiredLSE = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540PageW + @"/EntryDATE-2A").InnerXml;
                if (_DateRetiredLSE != "")
                {
                    DateRetiredLSE = Convert.ToDateTime(_DateRetiredLSE);
                }

                string _DateRetiredSpouseLSE = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540PageW + @"/EntryDATE-2B").InnerXml;
                if (_DateRetiredSpouseLSE != "")
                {
                    DateRetiredSpouseLSE = Convert.ToDateTime(_DateRetiredSpouseLSE);
                }

                string _DateRetiredLST = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540PageW + @"/EntryDATE-3A").InnerXml;
                if (_DateRetiredLST != "")
                {
                    DateRetiredLST = Convert.ToDateTime(_DateRetiredLST);
                }

                string _DateRetiredSpouseLST = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540PageW + @"/EntryDATE-3B").InnerXml;
                if (_DateRetiredSpouseLST != "")
                {
                    DateRetiredSpouseLST = Convert.ToDateTime(_DateRetiredSpouseLST);
                }

                string _DateRetiredFRB = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540PageW + @"/EntryDATE-4A").InnerXml;
                if (_DateRetiredFRB != "")
                {
                    DateRetiredFRB = Convert.ToDateTime(_DateRetiredFRB);
                }

                string _DateRetiredSpouseFRB = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540PageW + @"/EntryDATE-4B").InnerXml;
                if (_DateRetiredSpouseFRB != "")
                {
                    DateRetiredSpouseFRB = Convert.ToDateTime(_DateRetiredSpouseFRB);
                }

                string _DateRetiredRRB = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540PageW + @"/EntryDATE-5A").InnerXml;
                if (_DateRetiredRRB != "")
                {
                    DateRetiredRRB = Convert.ToDateTime(_DateRetiredRRB);
                }

                string _DateRetiredSpouseRRB = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540PageW + @"/EntryDATE-5B").InnerXml;
                if (_DateRetiredSpouseRRB != "")
                {
                    DateRetiredSpouseRRB = Convert.ToDateTime(_DateRetiredSpouseRRB);
                }

                // Amount entries are copied as text without parsing, so any content, including an
                // empty string, passes through unchanged.
                NativeAmerican = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540PageW + @"/EntryE-8").InnerXml;
                MilitaryPayEarned = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540PageW + @"/EntryE-10").InnerXml;
                AmountOfGrants = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540PageW + @"/EntryE-11").InnerXml;
                Volunteer = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540PageW + @"/EntryE-13").InnerXml;
                Firefighter = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540PageW + @"/EntryE-14").InnerXml;
                VoluntaryRetrofit = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540PageW + @"/EntryE-16").InnerXml;
                // C walks 'B', 'C', 'D' and i counts 1, 2, 3 alongside it, so i is the position of
                // the suffix being tested.
                char C = 'B';
                char Z = 'D';
                int i = 0;
                // The break keeps the first match. For example, if G-2AB is false and G-2AC is
                // true, i is 2 and the loop stops without reading G-2AD. If none is true, the
                // property stays 0.
                for (C = 'B'; C <= Z; C++)
                {
                    i++;
                    if (Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540Page7 + @"/EntryG-2A" + C).InnerXml))
                    {
                        AreDeafLostALimbOrIncapacitated = i;
                        break;
                    }
                }
                // i must restart at 0 so that the spouse row produces the same 1 to 3 positions.
                i = 0;
                for (C = 'B'; C <= Z; C++)
                {
                    i++;
                    if (Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540Page7 + @"/EntryG-2B" + C).InnerXml))
                    {
                        SpIsDeafLostALimbOrIncapacitated = i;
                        break;
                    }
                }

                //Claims another exemption because of deafness (DEAF), loss of a limb (LOL), incapacitation (MI), or blindness (BLD)
                char X = 'A';
                // X walks 'A' to 'F', one letter for each of the six per-person properties.
                char Y = 'F';

                for (X = 'A'; X <= Y; X++)
                {
                    // The four conditions below run in the fixed order DEAF, LOL, MI, BLD and each
                    // one overwrites the same property. For example, if both Entry6C-DEAFC and
                    // Entry6C-BLDC are true, ThirdDeafLostALimbIncapacitatedOrBlind ends as 4.
                    if (Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540Page1 + @"/Entry6C-DEAF" + X).InnerXml))
                    {
                        if (X == 'A')
                        {
                            FirstDeafLostALimbIncapacitatedOrBlind = 1;
                        }
                        else if (X == 'B')
                        {
                            SecondDeafLostALimbIncapacitatedOrBlind = 1;
                        }
                        else if (X == 'C')
                        {
                            ThirdDeafLostALimbIncapacitatedOrBlind = 1;
                        }
                        else if (X == 'D')
                        {
                            FourthDeafLostALimbIncapacitatedOrBlind = 1;
                        }
                        else if (X == 'E')
                        {
                            FifthDeafLostALimbIncapacitatedOrBlind = 1;
                        }
                        else if (X == 'F')
                        {
                            SixthDeafLostALimbIncapacitatedOrBlind = 1;
                        }
                    }
                    // Loss of a limb sets code 2 and replaces a DEAF code 1 set just above for the
                    // same letter.
                    if (Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540Page1 + @"/Entry6C-LOL" + X).InnerXml))
                    {
                        if (X == 'A')
                        {
                            FirstDeafLostALimbIncapacitatedOrBlind = 2;
                        }
                        else if (X == 'B')
                        {
                            SecondDeafLostALimbIncapacitatedOrBlind = 2;
                        }
                        else if (X == 'C')
                        {
                            ThirdDeafLostALimbIncapacitatedOrBlind = 2;
                        }
                        else if (X == 'D')
                        {
                            FourthDeafLostALimbIncapacitatedOrBlind = 2;
                        }
                        else if (X == 'E')
                        {
                            FifthDeafLostALimbIncapacitatedOrBlind = 2;
                        }
                        else if (X == 'F')
                        {
                            SixthDeafLostALimbIncapacitatedOrBlind = 2;
                        }
                    }
                    // Incapacitation sets code 3 and replaces any earlier code for this letter.
                    if (Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540Page1 + @"/Entry6C-MI" + X).InnerXml))
                    {
                        if (X == 'A')
                        {
                            FirstDeafLostALimbIncapacitatedOrBlind = 3;
                        }
                        else if (X == 'B')
                        {
                            SecondDeafLostALimbIncapacitatedOrBlind = 3;
                        }
                        else if (X == 'C')
                        {
                            ThirdDeafLostALimbIncapacitatedOrBlind = 3;
                        }
                        else if (X == 'D')
                        {
                            FourthDeafLostALimbIncapacitatedOrBlind = 3;
                        }
                        else if (X == 'E')
                        {
                            FifthDeafLostALimbIncapacitatedOrBlind = 3;
                        }
                        else if (X == 'F')
                        {
                            SixthDeafLostALimbIncapacitatedOrBlind = 3;
                        }
                    }
                    // Blindness is checked last, so code 4 holds whenever its box is checked,
                    // whatever else is checked for that letter.
                    if (Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540Page1 + @"/Entry6C-BLD" + X).InnerXml))
                    {
                        if (X == 'A')
                        {
                            FirstDeafLostALimbIncapacitatedOrBlind = 4;
                        }
                        else if (X == 'B')
                        {
                            SecondDeafLostALimbIncapacitatedOrBlind = 4;
                        }
                        else if (X == 'C')
                        {
                            ThirdDeafLostALimbIncapacitatedOrBlind = 4;
                        }
                        else if (X == 'D')
                        {
                            FourthDeafLostALimbIncapacitatedOrBlind = 4;
                        }
                        else if (X == 'E')
                        {
                            FifthDeafLostALimbIncapacitatedOrBlind = 4;
                        }
                        else if (X == 'F')
                        {
                            SixthDeafLostALimbIncapacitatedOrBlind = 4;
                        }
                    }

                    // This read sits inside the X loop, so it runs on each of the six passes. The
                    // same entry is read each time, so the value after the loop comes from that
                    // one entry.
                    DoYouWantToEfile = Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormLA540Page4 + @"/EntryEF-Y").InnerXml);
                }
            }
        }



        #endregion
        #region Methods


        /// <summary>
        /// Only appends to jText, which the caller owns. The declaration line comes first, and
        /// every field produces exactly one data line even when its value is empty.
        /// </summary>
        public override void generateJ(StringBuilder jText)
        {
            // Every line in this method carries the numbers 9503 and 1; the third argument of
            // createDataLine is what varies from field to field.
            jText.AppendLine(createDeclarationLine(9503, 1, 0, 0));
            jText.AppendLine(createDataLine(9503, 1, 1, 0, 0, BoolToString("X", NameChanged)));
            jText.AppendLine(createDataLine(9503, 1, 2, 0, 0, BoolToString("X", AddressChanged)));
            // Each retirement date writes the same field number in both branches. An invalid or
            // unset date becomes an empty value instead of a missing line.
            if (TWIValidate.isValidDate(DateRetiredLSE))
            {
                // In a custom format string "/" stands for the current culture's date separator,
                // so the output separator follows the culture.
                jText.AppendLine(createDataLine(9503, 1, 4, 0, 0, DateRetiredLSE.ToString("MM/dd/yyyy")));
            }
            else
            {
                // The empty value keeps field 4 present when DateRetiredLSE was never set or fails
                // TWIValidate.isValidDate.
                jText.AppendLine(createDataLine(9503, 1, 4, 0, 0, ""));
            }
            if (TWIValidate.isValidDate(DateRetiredSpouseLSE))
            {
                jText.AppendLine(createDataLine(9503, 1, 5, 0, 0, DateRetiredSpouseLSE.ToString("MM/dd/yyyy")));
            }
            else
            {
                jText.AppendLine(createDataLine(9503, 1, 5, 0, 0, ""));
            }
            if (TWIValidate.isValidDate(DateRetiredLST))
            {
                jText.AppendLine(createDataLine(9503, 1, 7, 0, 0, DateRetiredLST.ToString("MM/dd/yyyy")));
            }
            else
            {
                jText.AppendLine(createDataLine(9503, 1, 7, 0, 0, ""));
            }
            if (TWIValidate.isValidDate(DateRetiredSpouseLST))
            {
                jText.AppendLine(createDataLine(9503, 1, 8, 0, 0, DateRetiredSpouseLST.ToString("MM/dd/yyyy")));
            }
            else
            {
                jText.AppendLine(createDataLine(9503, 1, 8, 0, 0, ""));
            }
            if (TWIValidate.isValidDate(DateRetiredFRB))
            {
                jText.AppendLine(createDataLine(9503, 1, 10, 0, 0, DateRetiredFRB.ToString("MM/dd/yyyy")));
            }
            else
            {
                jText.AppendLine(createDataLine(9503, 1, 10, 0, 0, ""));
            }
            if (TWIValidate.isValidDate(DateRetiredSpouseFRB))
            {
                jText.AppendLine(createDataLine(9503, 1, 11, 0, 0, DateRetiredSpouseFRB.ToString("MM/dd/yyyy")));
            }
            else
            {
                jText.AppendLine(createDataLine(9503, 1, 11, 0, 0, ""));
            }
            if (TWIValidate.isValidDate(DateRetiredRRB))
            {
                jText.AppendLine(createDataLine(9503, 1, 18, 0, 0, DateRetiredRRB.ToString("MM/dd/yyyy")));
            }
            else
            {
                jText.AppendLine(createDataLine(9503, 1, 18, 0, 0, ""));
            }
            if (TWIValidate.isValidDate(DateRetiredSpouseRRB))
            {
                jText.AppendLine(createDataLine(9503, 1, 19, 0, 0, DateRetiredSpouseRRB.ToString("MM/dd/yyyy")));
            }
            else
            {
                jText.AppendLine(createDataLine(9503, 1, 19, 0, 0, ""));
            }
            // A null amount becomes "" before the currency symbols are removed, and other
            // characters are left as they are. For example, "$1,250" becomes "1,250".
            jText.AppendLine(createDataLine(9503, 1, 20, 0, 0, (NativeAmerican ?? "").Replace("$", "").Replace("£", "")));
            // AmountOfGrants goes to field 22 and is written before MilitaryPayEarned in field 21,
            // so the lines do not come out in field-number order.
            jText.AppendLine(createDataLine(9503, 1, 22, 0, 0, (AmountOfGrants ?? "").Replace("$", "").Replace("£", "")));
            jText.AppendLine(createDataLine(9503, 1, 21, 0, 0, (MilitaryPayEarned ?? "").Replace("$", "").Replace("£", "")));
            jText.AppendLine(createDataLine(9503, 1, 23, 0, 0, (Volunteer ?? "").Replace("$", "").Replace("£", "")));
            jText.AppendLine(createDataLine(9503, 1, 24, 0, 0, (Firefighter ?? "").Replace("$", "").Replace("£", "")));
            jText.AppendLine(createDataLine(9503, 1, 25, 0, 0, (VoluntaryRetrofit ?? "").Replace("$", "").Replace("£", "")));
            // The taxpayer code, 0 to 3, goes to field 50 and the spouse code to field 53.
            jText.AppendLine(createDataLine(9503, 1, 50, 0, 0, Convert.ToInt32(AreDeafLostALimbOrIncapacitated).ToString()));
            jText.AppendLine(createDataLine(9503, 1, 53, 0, 0, Convert.ToInt32(SpIsDeafLostALimbOrIncapacitated).ToString().TrimEnd()));
            // The six per-person codes go to fields 33, 36, 39, 42, 45 and 48, three apart. Each
            // holds 0 for none or 1 to 4 as set in the constructor.
            jText.AppendLine(createDataLine(9503, 1, 33, 0, 0, Convert.ToInt32(FirstDeafLostALimbIncapacitatedOrBlind).ToString().TrimEnd()));
            jText.AppendLine(createDataLine(9503, 1, 36, 0, 0, Convert.ToInt32(SecondDeafLostALimbIncapacitatedOrBlind).ToString().TrimEnd()));
            jText.AppendLine(createDataLine(9503, 1, 39, 0, 0, Convert.ToInt32(ThirdDeafLostALimbIncapacitatedOrBlind).ToString().TrimEnd()));
            jText.AppendLine(createDataLine(9503, 1, 42, 0, 0, Convert.ToInt32(FourthDeafLostALimbIncapacitatedOrBlind).ToString().TrimEnd()));
            jText.AppendLine(createDataLine(9503, 1, 45, 0, 0, Convert.ToInt32(FifthDeafLostALimbIncapacitatedOrBlind).ToString().TrimEnd()));
            jText.AppendLine(createDataLine(9503, 1, 48, 0, 0, Convert.ToInt32(SixthDeafLostALimbIncapacitatedOrBlind).ToString().TrimEnd()));
            // The e-file answer goes last, in field 64, through BoolToString with the text "12".
            jText.AppendLine(createDataLine(9503, 1, 64, 0, 0, BoolToString("12", DoYouWantToEfile)));
        }
        #endregion
    }
}
