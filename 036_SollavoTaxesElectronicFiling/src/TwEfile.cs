using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using Sollavo.Taxes.ElectronicFiling.Proxy;
using Sollavo.Utilities;

namespace Sollavo.Taxes.ElectronicFiling
{
    /// <summary>
    /// Represents an income tax return, schedule or extension eligible for electronic filing.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("24B6397C-B133-4321-9DFA-3ABACA7C7566")]
    public class TwEfile : ITwEfile, IEfile
    {
        /// <summary>
        /// The submission identifier
        /// </summary>
        public string SubmissionId { get; set; }

        /// <summary>
        /// Gets or sets the efin that has been assigned to the e-transmitter 
        /// by the relevant tax authority.
        /// </summary>
        public string Efin { get; set; }

        /// <summary>
        /// Gets or sets the code for the ogovernment level the filing will be sent to.
        /// </summary>
        public GovernmentCodeType GovernmentCode { get; set; }

        /// <summary>
        /// Gets or sets the tax year the return is for.
        /// </summary>
        public string TaxYear { get; set; }

        /// <summary>
        /// Gets or sets the type of federal submission.
        /// </summary>
        public IRSSubmissionManifestFederalSubmissionType FederalSubmissionType { get; set; }

        /// <summary>
        /// Gets or sets the tax period begin date.
        /// </summary>
        public DateTime TaxPeriodBeginDate { get; set; }

        /// <summary>
        /// Gets or sets the tax period end date.
        /// </summary>
        public DateTime TaxPeriodEndDate { get; set; }

        /// <summary>
        /// Gets or sets the filer tax ID number.
        /// </summary>
        public string Tin { get; set; }

        /// <summary>
        /// Gets or sets the tax agency's submission type.
        /// </summary>
        public string StateSubmissionType { get; set; }

        /// <summary>
        /// Gets or sets the submission category.
        /// </summary>
        public SubmissionCategoryType SubmissionCategory { get; set; }

        /// <summary>
        /// Gets or sets state issued specific data.
        /// </summary>
        public string[] Items { get; set; }

        /// <summary>
        /// Gets or sets the state issued specific data element names.
        /// </summary>
        public ItemsChoiceType[] ItemsElementName { get; set; }

        /// <summary>
        /// Gets or sets the business entities EIN.
        /// </summary>
        /// <value>
        /// The federal EIN.
        /// </value>
        public string FederalEIN { get; set; }

        /// <summary>
        /// Gets or sets the business entities name control.
        /// </summary>
        /// <value>
        /// The name control.
        /// </value>
        public string NameControl { get; set; }

        /// <summary>
        /// Gets or sets the filer's SSN or ITIN 
        /// </summary>
        /// <value>
        /// The SSN.
        /// </value>
        public string PrimarySSN { get; set; }

        /// <summary>
        /// Gets or sets the primary filer's name control.
        /// </summary>
        /// <value>
        /// The primary name control.
        /// </value>
        public string PrimaryNameControl { get; set; }

        /// <summary>
        /// Gets or sets the spouse's SSN or ITIN 
        /// </summary>
        /// <value>
        /// The SSN.
        /// </value>
        public string SpouseSSN { get; set; }

        /// <summary>
        /// Gets or sets the filer's name control.
        /// </summary>
        /// <value>
        /// The name control.
        /// </value>
        public string SpouseNameControl { get; set; }

        /// <summary>
        /// An identifier for en efile that will be unique in a given submission package. 
        /// In virtually all cases this can be the SubmissionId represented as a string.
        /// </summary>
        public string TempId { get; set; }

        /// <summary>
        /// Gets or sets the submission id.
        /// </summary>
        /// <value>
        /// The submission id.
        /// </value>
        public string IRSSubmissionId { get; set; }

        /// <summary>
        /// Gets or sets the state schema version.
        /// </summary>
        /// <value>
        /// The state schema version.
        /// </value>
        public string StateSchemaVersion { get; set; }

        /// <summary>
        /// Gets or sets the unique identifier tracking the efile throughout the efile life cycle.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the efile.
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// Gets or sets the attachment count.
        /// </summary>
        public int AttachmentCount { get; set; }

        /// <summary>
        /// Gets or sets the attachment location.
        /// </summary>
        public string AttachmentLocation { get; set; }

        /// <summary>
        /// Gets or sets the tax agency, Individual or Business
        /// </summary>
        public string Package { get; set; }

        /// <summary>
        /// Gets or sets the unique identifier tracking the tax collection authority throughout the efile life cycle.
        /// </summary>
        public string AgencyId { get; set; }

        /// <summary>
        /// Gets or sets the state identifier.
        /// </summary>
        public string StateId { get; set; }

        /// <summary>
        /// Gets or sets the collecting agency target FTP/HTTPS.
        /// </summary>
        public EFileAgencyTarget AgencyTarget { get; set; }

        /// <summary>
        /// Gets or sets the collecting agency return type (form ID).
        /// </summary>
        public string ExtensionType { get; set; }

        /// <summary>
        /// Gets or sets the collecting agency package, Individual or Business
        /// </summary>
        public string ReturnKind { get; set; }

        /// <summary>
        /// Gets or sets the timestamp an efile was created or updated.
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// Gets or sets the efile file name.
        /// </summary>
        public string EfileFileName { get; set; }

        /// <summary>
        /// Gets or sets the federal efile copy bytes.
        /// </summary>
        public byte[] FederalCopyBytes { get; set; }

        /// <summary>
        /// Gets or sets if is State Requires Federal Copy.
        /// </summary>
        public bool StateRequiresFederalCopy { get; set; }

        /// <summary>
        /// Gets or sets the package type.
        /// </summary>
        public EfilePackageType PackageType { get; set; }

        /// <summary>
        /// Gets or sets the custom agency fields.
        /// </summary>
        public string[] CustomAgencyFields { get; set; }

        /// <summary>
        /// Gets or sets the state specific fields for the CA individual return.
        /// </summary>
        public CASubmissionCategoryType CAIndividualSubmissionCategory { get; set; }

        /// <summary>
        /// Gets or sets the state specific fields for the CA individual return.
        /// </summary>
        public CAReturnType CAIndividualSubmissionType { get; set; }

        /// <summary>
        /// Gets or sets the state specific fields for the CA individual return.
        /// </summary>
        public CAGovernmentCodeType CAIndividualGovernmentCode { get; set; }

        /// <summary>
        /// Gets or sets the state specific fields for the CA Business return.
        /// </summary>
        public Proxy.CABusiness.CAGovernmentCodeType CABusinessGovernmentCode { get; set; }

        /// <summary>
        /// Gets or sets the state specific fields for the CA Business return.
        /// </summary>
        public Proxy.CABusiness.CAReturnType CABusinessSubmissionType { get; set; }

        /// <summary>
        /// Gets or sets the state specific fields for the CA Business return.
        /// </summary>
        public Proxy.CABusiness.CASubmissionCategoryType CABusinessSubmissionCategory { get; set; }

        /// <summary>
        /// Gets or sets the version of the submission manifest.
        /// </summary>
        /// <value>
        /// The submission manifest version.
        /// </value>
        public string submissionManifestVersion { get; set; }

        /// <summary>
        /// Gets or sets the submission manifest imported irs schema version
        /// </summary>
        /// <value>
        /// The submission manifest imported irs schema version
        /// </value>
        public string importedIrsSchemaVersion { get; set; }

        /// <summary>
        /// Business entity id for CA business returns; nothing in this class reads it.
        /// </summary>
        public string CABusinessEntityId { get; set; }

        /// <summary>
        /// Populates the state choice item.
        /// </summary>
        public void AddStateChoiceItemElements()
        {
            // Dictionary order is used to pair Items with ItemsElementName, so both arrays must be
            // filled from the same enumeration.
            Dictionary<ItemsChoiceType, string> choiceItems = new Dictionary<ItemsChoiceType, string>();

            // Only IND gets SSN fields; every other category, including unset values, is filed as
            // a business with EIN and name control.
            switch (SubmissionCategory)
            {
                case SubmissionCategoryType.IND:
                    choiceItems.Add(ItemsChoiceType.PrimarySSN, PrimarySSN);
                    choiceItems.Add(ItemsChoiceType.PrimaryNameControl, PrimaryNameControl);
                    // The spouse pair is added only with a spouse SSN, so individuals get 2 or 4
                    // items.
                    if (!String.IsNullOrEmpty(SpouseSSN))
                    {
                        choiceItems.Add(ItemsChoiceType.SpouseSSN, SpouseSSN);
                        choiceItems.Add(ItemsChoiceType.SpouseNameControl, SpouseNameControl);
                    }

                    break;
                default:
                    choiceItems.Add(ItemsChoiceType.FederalEIN, FederalEIN);
                    choiceItems.Add(ItemsChoiceType.NameControl, NameControl);
                    break;
            }

            // Always true here since each branch adds at least two items.
            if (choiceItems.Count >= 1)
            {
                this.Items = new string[choiceItems.Count];
                this.ItemsElementName = new ItemsChoiceType[choiceItems.Count];
                int index = 0;
                foreach (var choiceItem in choiceItems)
                {
                    this.ItemsElementName[index] = choiceItem.Key;
                    this.Items[index] = choiceItem.Value;
                    index++;
                }
            }
        }

        /// <summary>
        /// Gets the state required federal efile.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <exception cref="System.ArgumentNullException">filepath</exception>
        /// <exception cref="System.ArgumentNullException">filepath</exception>
        public void GetStateRequiredFederalEfile(string filePath)
        {
            // The exception names "filepath", not filePath.
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException("filepath");
            }

            // Cleared first so a failed lookup leaves no stale copy from an earlier call.
            FederalCopyBytes = null;

            // filePath is joined directly and must end with a separator; TaxYear needs 4 characters
            // and Package at least 1. With year "2024", TIN "123" and package "I", the pattern is
            // "E4123IUS*.EFL".
            string fileName = filePath + "E" + TaxYear[3] + Tin +
                              Package[0] + "US" + "*.EFL";

            // Only the first match is read, in the order GetFiles returns them.
            string[] matchingFiles = Directory.GetFiles(Path.GetDirectoryName(fileName), Path.GetFileName(fileName));
            if (matchingFiles.Length == 0)
            {
                throw new FileNotFoundException("federal efile not found", fileName);
            }

            using (FileStream fs =
                new FileStream(matchingFiles[0], FileMode.Open, FileAccess.Read))
            {
                fs.Position = 0;
                byte[] fileBytes = new byte[fs.Length];
                // A single Read can return fewer bytes than requested and the count is not
                // checked.
                fs.Read(fileBytes, 0, fileBytes.Length);
                FederalCopyBytes = fileBytes;
            }
        }

        /// <summary>
        /// gets submission manifest federal submission type from filename
        /// </summary>
        /// <param name="efileFileName"></param>
        /// <returns></returns>
        public IRSSubmissionManifestFederalSubmissionType TryGetFederalSubmissionTypeFromEfile(string efileFileName)
        {
            // Doesn't set FederalSubmissionType; the caller must assign the result.
            return SubmissionManifestEfileTypeHelper.GetSubmissionTypeFromEfile(efileFileName);
        }
    }
}
