/*
 * Holds the CT answers as properties. The constructor loads them from the shared interview data
 * document through InterviewVariables.nav. generateJ then writes them as one declaration line
 * followed by data lines, all keyed 3540, 1. Three groups of five strings cover a residence and
 * two autos, each with a town or district, a description, two payment dates and an amount. Two
 * booleans add a mailing preference and an e-file choice. The properties are only filled if the
 * constructor runs while the data document is loaded; otherwise generateJ writes whatever the
 * setters left.
 */
using System;
using System.Text;

namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// Inherits createDeclarationLine, createDataLine and BoolToString from XMLBean and overrides
    /// generateJ to produce this form's lines.
    /// </summary>
    public class CTLogic : XMLBean
    {
        public const string FILE_NAME = "CT.xml";

        /// <summary>
        /// The constructor never reads this from the data document, so it stays false unless a
        /// caller sets it; generateJ passes it through BoolToString with "X".
        /// </summary>
        public bool DoNotWantToMailFormsNextYear { get; set; }
        public string TownOrDistrict_Residence { get; set; }
        public string PropertyDescription_Residence { get; set; }
        public string DatePaid_1_Residence { get; set; }
        public string DatePaid_2_Residence { get; set; }
        public string AmountPaid_Residence { get; set; }
        public string TownOrDistrict_Auto1 { get; set; }
        public string PropertyDescription_Auto1 { get; set; }
        public string DatePaid_1_Auto1 { get; set; }
        public string DatePaid_2_Auto1 { get; set; }
        public string AmountPaid_Auto1 { get; set; }
        public string TownOrDistrict_Auto2 { get; set; }
        public string PropertyDescription_Auto2 { get; set; }
        public string DatePaid_1_Auto2 { get; set; }
        public string DatePaid_2_Auto2 { get; set; }
        public string AmountPaid_Auto2 { get; set; }
        /// <summary>
        /// Loaded from the Page2 EntryEF-Y node, not from Page4 like the string properties.
        /// </summary>
        public bool DoYouWantToEfile { get; set; }



        public CTLogic()
        {
            // Without a loaded data document or a Page1 node, every string property stays null,
            // and generateJ writes null date fields as empty text.
            if (InterviewVariables.dataDocument != null)
            {
                // The test is on the Page1 node, yet the reads below use Page4 and Page2 entries
                // and call InnerXml on each result directly, so all sixteen entries must exist for
                // construction to finish; appending "" turns a null setting into empty text.
                if (InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormCT1Page1 + "") != null)
                {
                    // InnerXml keeps markup escaping, so a value such as "A & B" arrives as "A
                    // &amp; B".
                    TownOrDistrict_Residence = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormCT1Page4 + "/" + "EntryLINE-60A").InnerXml;
                    PropertyDescription_Residence = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormCT1Page4 + "/" + "EntryLINE-60B").InnerXml;
                    DatePaid_1_Residence = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormCT1Page4 + "/" + "EntryLINE-60C").InnerXml;
                    DatePaid_2_Residence = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormCT1Page4 + "/" + "Entry60C-A").InnerXml;
                    AmountPaid_Residence = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormCT1Page4 + "/" + "EntryLINE-60D").InnerXml;
                    // The 61 entries fill the first auto with the same A, B, C, C-A, D layout as
                    // the 60 entries above, and the 62 entries below do the same for the second
                    // auto.
                    TownOrDistrict_Auto1 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormCT1Page4 + "/" + "EntryLINE-61A").InnerXml;
                    PropertyDescription_Auto1 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormCT1Page4 + "/" + "EntryLINE-61B").InnerXml;
                    DatePaid_1_Auto1 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormCT1Page4 + "/" + "EntryLINE-61C").InnerXml;
                    DatePaid_2_Auto1 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormCT1Page4 + "/" + "Entry61C-A").InnerXml;
                    AmountPaid_Auto1 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormCT1Page4 + "/" + "EntryLINE-61D").InnerXml;
                    TownOrDistrict_Auto2 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormCT1Page4 + "/" + "EntryLINE-62A").InnerXml;
                    PropertyDescription_Auto2 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormCT1Page4 + "/" + "EntryLINE-62B").InnerXml;
                    DatePaid_1_Auto2 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormCT1Page4 + "/" + "EntryLINE-62C").InnerXml;
                    DatePaid_2_Auto2 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormCT1Page4 + "/" + "Entry62C-A").InnerXml;
                    AmountPaid_Auto2 = InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormCT1Page4 + "/" + "EntryLINE-62D").InnerXml;
                    // Convert.ToBoolean accepts only "True" or "False" in any case, ignoring
                    // surrounding whitespace; any other text, including an empty node, throws
                    // FormatException.
                    DoYouWantToEfile = Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Properties.Settings.Default.FormCT1Page2 + "/" + "EntryEF-Y").InnerXml);
                }
            }
        }

        /// <summary>
        /// Appends to jText without clearing it, so the caller owns the builder and each call adds
        /// another full block.
        /// </summary>
        public override void generateJ(StringBuilder jText)
        {
            // The declaration line comes first; every data line after it shares the 3540, 1 prefix
            // and differs only in the third argument.
            jText.AppendLine(this.createDeclarationLine(3540, 1, 0, 0));
            jText.AppendLine(this.createDataLine(3540, 1, 1, 0, 0, this.BoolToString("X", DoNotWantToMailFormsNextYear)));
            jText.AppendLine(this.createDataLine(3540, 1, 2, 0, 0, this.TownOrDistrict_Residence));
            jText.AppendLine(this.createDataLine(3540, 1, 3, 0, 0, this.PropertyDescription_Residence));
            // A null date becomes empty text and slashes are removed, so "MM/DD/YYYY" is written
            // as "MMDDYYYY"; plain string fields such as the town are passed on unchanged, null
            // included.
            jText.AppendLine(this.createDataLine(3540, 1, 4, 0, 0, (this.DatePaid_1_Residence ?? "").Replace("/", "")));
            // The second date is field 6 and the amount is field 5, so these lines are emitted out
            // of numeric order; the auto groups repeat this with 9, 11, 10 and 14, 16, 15.
            jText.AppendLine(this.createDataLine(3540, 1, 6, 0, 0, (this.DatePaid_2_Residence ?? "").Replace("/", "")));
            jText.AppendLine(this.createDataLine(3540, 1, 5, 0, 0, this.AmountPaid_Residence));
            jText.AppendLine(this.createDataLine(3540, 1, 7, 0, 0, this.TownOrDistrict_Auto1));
            jText.AppendLine(this.createDataLine(3540, 1, 8, 0, 0, this.PropertyDescription_Auto1));
            jText.AppendLine(this.createDataLine(3540, 1, 9, 0, 0, (this.DatePaid_1_Auto1 ?? "").Replace("/", "")));
            jText.AppendLine(this.createDataLine(3540, 1, 11, 0, 0, (this.DatePaid_2_Auto1 ?? "").Replace("/", "")));
            jText.AppendLine(this.createDataLine(3540, 1, 10, 0, 0, this.AmountPaid_Auto1));
            jText.AppendLine(this.createDataLine(3540, 1, 12, 0, 0, this.TownOrDistrict_Auto2));
            jText.AppendLine(this.createDataLine(3540, 1, 13, 0, 0, this.PropertyDescription_Auto2));
            jText.AppendLine(this.createDataLine(3540, 1, 14, 0, 0, (this.DatePaid_1_Auto2 ?? "").Replace("/", "")));
            jText.AppendLine(this.createDataLine(3540, 1, 16, 0, 0, (this.DatePaid_2_Auto2 ?? "").Replace("/", "")));
            jText.AppendLine(this.createDataLine(3540, 1, 15, 0, 0, this.AmountPaid_Auto2));
            // The e-file choice goes to field 24, with "12" rather than "X" as the first argument
            // to BoolToString.
            jText.AppendLine(this.createDataLine(3540, 1, 24, 0, 0, this.BoolToString("12", DoYouWantToEfile)));
        }
    }
}
