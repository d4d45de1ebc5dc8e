/*
 * Maps the Michigan interview answers between an XML data document and text lines for output. The
 * parameterless constructor reads values from the shared InterviewVariables navigator. It reads
 * the MI-1040 page first and then reads the MI-CR7 page only when that page is present. The
 * directory constructor instead hands XMLBean a file path. generateJ then writes one declaration
 * line, followed by one data line per property, all tagged with the MI package and form ids.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using FenteDor.LorviLin.Interview.Properties;

namespace FenteDor.LorviLin.Interview.Logic.States
{
    public class MILogic : XMLBean
    {
        /// <summary>
        /// Appended to the directory given to the path constructor, so MILogic("data") points the
        /// base at data/MI.xml, using the platform's path separator.
        /// </summary>
        public const string FILE_NAME = "MI.xml";

        /// <summary>
        /// SchoolDistCode
        /// </summary>
        public string SchoolDistCode { get; set; }

        /// <summary>
        /// StateCampaignFund
        /// </summary>
        public bool StateCampaignFund { get; set; }

        /// <summary>
        /// SpouseStateCampaignFund
        /// </summary>
        public bool SpouseStateCampaignFund { get; set; }

        /// <summary>
        /// NumberIndividualsDeaf
        /// </summary>
        public string NumberIndividualsDeaf { get; set; }

        /// <summary>
        /// NumberIndividualsBlind
        /// </summary>
        public string NumberIndividualsBlind { get; set; }

        /// <summary>
        /// NumberIndividualsPermanentlyDisabled
        /// </summary>
        public string NumberIndividualsPermanentlyDisabled { get; set; }

        /// <summary>
        /// NumberIndividualsDisabledVeterans
        /// </summary>
        public string NumberIndividualsDisabledVeterans { get; set; }

        /// <summary>
        /// CountyCode
        /// </summary>
        public string CountyCode { get; set; }

        /// <summary>
        /// OwnOrRentHome
        /// </summary>
        public bool OwnOrRentHome { get; set; }

        /// <summary>
        /// CostIncludedInYourRent
        /// </summary>
        public bool CostIncludedInYourRent { get; set; }

        /// <summary>
        /// NameAddressGouvernmentAssistance
        /// </summary>
        public bool NameAddressGouvernmentAssistance { get; set; }

        /// <summary>
        /// SupplementSecurityIncome
        /// </summary>
        public bool SupplementSecurityIncome { get; set; }

        /// <summary>
        /// BilledForHeat
        /// </summary>
        public string BilledForHeat { get; set; }

        /// <summary>
        /// ElectronicallyFile
        /// </summary>
        public bool ElectronicallyFile { get; set; }


        /// <summary>
        /// Only builds the file path and passes it to the XMLBean constructor; none of the
        /// navigator lookups in the other constructor run on this route.
        /// </summary>
        public MILogic(string pDirectoryName)
            : base(Path.Combine(pDirectoryName, FILE_NAME))
        {
        }


        /// <summary>
        /// Fills the properties from the shared navigator; if there is no data document or no
        /// MI-1040 page node, every property keeps its default, so strings stay null and bools stay
        /// false.
        /// </summary>
        public MILogic()
        {
            if (InterviewVariables.dataDocument != null && InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMI1040Page1) != null)
            {
                // Each lookup appends an Entry child name to the page path and reads its InnerXml,
                // so the child node must exist or the InnerXml access throws a
                // NullReferenceException.
                this.SchoolDistCode = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMI1040Page1 + "/EntrySCHDIST").InnerXml;
                // Convert.ToBoolean accepts only "True" or "False" in any case, ignoring
                // surrounding whitespace; any other text, including an empty element, throws a
                // FormatException.
                this.StateCampaignFund = Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMI1040Page1 + "/EntryFUND-T").InnerXml);
                this.SpouseStateCampaignFund = Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMI1040Page1 + "/EntryFUND-S").InnerXml);
                // The four counts are kept as the raw text of their entries, without parsing, so
                // whatever the element holds is passed to generateJ unchanged.
                this.NumberIndividualsDeaf = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMI1040Page1 + "/EntryLINE-9BA").InnerXml;
                this.NumberIndividualsBlind = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMI1040Page1 + "/EntryLINE-9BB").InnerXml;
                this.NumberIndividualsPermanentlyDisabled = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMI1040Page1 + "/EntryLINE-9BC").InnerXml;
                this.NumberIndividualsDisabledVeterans = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMI1040Page1 + "/EntryLINE-9CA").InnerXml;
                // From here the values come from the MI-CR7 page, so they are read only when that
                // page is present; otherwise they keep their defaults.
                if (InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMICR7Page1) == null) return;
                // CountyCode and BilledForHeat stay raw strings like the counts above, while the
                // other MI-CR7 entries go through Convert.ToBoolean under the same rules as the
                // campaign fund flags.
                this.CountyCode = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMICR7Page1 + "/EntryLINE-4").InnerXml;
                this.OwnOrRentHome = Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMICR7Page1 + "/EntryHOME-Y").InnerXml);
                this.CostIncludedInYourRent = Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMICR7Page1 + "/EntryLINE-7Y").InnerXml);
                this.NameAddressGouvernmentAssistance = Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMICR7Page1 + "/EntryLINE-8Y").InnerXml);
                this.SupplementSecurityIncome = Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMICR7Page1 + "/EntryLINE-9Y").InnerXml);
                this.BilledForHeat = InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMICR7Page1 + "/EntryLINE-11").InnerXml;
                this.ElectronicallyFile = Convert.ToBoolean(InterviewVariables.nav.SelectSingleNode(Settings.Default.FormMICR7Page1 + "/EntryEF-Y").InnerXml);
            }
        }


        /// <summary>
        /// Writes the declaration line first and then the data lines in the fixed order below; the
        /// third createDataLine argument differs per property and does not ascend, since 32
        /// precedes 31 and 4, 13 and 14 are skipped.
        /// </summary>
        public override void generateJ(StringBuilder jText)
        {
            jText.AppendLine(createDeclarationLine((int)packageId.MI, (int)formId.MI, 0, 0));
            jText.AppendLine(createDataLine((int)packageId.MI, (int)formId.MI, 1, 0, 0, SchoolDistCode));
            // Every bool property is turned into text through BoolToString with the same "12"
            // argument before it is passed on.
            jText.AppendLine(createDataLine((int)packageId.MI, (int)formId.MI, 2, 0, 0, BoolToString("12", StateCampaignFund)));
            jText.AppendLine(createDataLine((int)packageId.MI, (int)formId.MI, 3, 0, 0, BoolToString("12", SpouseStateCampaignFund)));
            jText.AppendLine(createDataLine((int)packageId.MI, (int)formId.MI, 5, 0, 0, NumberIndividualsDeaf));
            jText.AppendLine(createDataLine((int)packageId.MI, (int)formId.MI, 6, 0, 0, NumberIndividualsBlind));
            jText.AppendLine(createDataLine((int)packageId.MI, (int)formId.MI, 7, 0, 0, NumberIndividualsPermanentlyDisabled));
            jText.AppendLine(createDataLine((int)packageId.MI, (int)formId.MI, 32, 0, 0, NumberIndividualsDisabledVeterans));
            // The MI-CR7 values are written whether or not that page was read, so when it was
            // absent these lines carry null strings and false flags.
            jText.AppendLine(createDataLine((int)packageId.MI, (int)formId.MI, 31, 0, 0, CountyCode));
            jText.AppendLine(createDataLine((int)packageId.MI, (int)formId.MI, 8, 0, 0, BoolToString("12", OwnOrRentHome)));
            jText.AppendLine(createDataLine((int)packageId.MI, (int)formId.MI, 9, 0, 0, BoolToString("12", CostIncludedInYourRent)));
            jText.AppendLine(createDataLine((int)packageId.MI, (int)formId.MI, 10, 0, 0, BoolToString("12", NameAddressGouvernmentAssistance)));
            jText.AppendLine(createDataLine((int)packageId.MI, (int)formId.MI, 11, 0, 0, BoolToString("12", SupplementSecurityIncome)));
            jText.AppendLine(createDataLine((int)packageId.MI, (int)formId.MI, 12, 0, 0, BilledForHeat));
            jText.AppendLine(createDataLine((int)packageId.MI, (int)formId.MI, 15, 0, 0, BoolToString("12", ElectronicallyFile)));
        }
    }
}
