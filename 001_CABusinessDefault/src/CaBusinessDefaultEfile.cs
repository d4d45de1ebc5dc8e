using System;
using System.Linq;
using System.Reflection;
using Sollavo.Taxes.ElectronicFiling;
using CBPTypes = Sollavo.Taxes.ElectronicFiling.Proxy.CABusiness;
using Sollavo.Taxes.ElectronicFiling.Proxy;

namespace CA.Business.Default
{
    /// <summary>
    /// Represents all of the properties on the submission server WS (for 2011)
    /// </summary>
    public class CaBusinessDefaultEfile : ITwEfile, IEfile, ICABusinessEfile
    {
        private ITwEfile efile;
        private GovernmentCodeType govtCodeType;
        private SubmissionCategoryType subCategory;

        /// <summary>
        /// Wraps a new TwEfile, so the reflection copy runs against that object's default values.
        /// </summary>
        public CaBusinessDefaultEfile() : this(new TwEfile()) { }

        /// <summary>
        /// This class takes in a TwEfile and populate this  
        /// object with all corresponding properties that can
        /// be mapped.
        /// </summary>
        /// <param name="efile">TwEfile</param>
        public CaBusinessDefaultEfile(ITwEfile efile)
        {
            this.efile = efile;

            PopulateEfilePropertiesFromEfileData();
        }

        /// <summary>
        /// Populate any of the efile properties from the EfileData that
        /// is imported from the database.
        /// </summary>
        private void PopulateEfilePropertiesFromEfileData()
        {
            // Reflection copy: each public property of this class is matched to a property of the
            // source's runtime type whose name is equal, ignoring case.
            var sourceProperties = this.efile.GetType().GetProperties();
            var destinationProperties = this.GetType().GetProperties();
            foreach (var destinationProperty in destinationProperties)
            {
                // SingleOrDefault throws InvalidOperationException if the source type has two
                // public properties whose names differ only in case.
                var sourceProperty = sourceProperties.SingleOrDefault(p => p.Name.Equals
                    (destinationProperty.Name, StringComparison.InvariantCultureIgnoreCase));

                // Properties with no match on the source keep their default values, as do those
                // whose source type cannot be assigned to them (TwEfile's GovernmentCode and
                // SubmissionCategory carry the IRS enums, this class the CA business ones).
                if (sourceProperty != null && destinationProperty.PropertyType.IsAssignableFrom(sourceProperty.PropertyType))
                {
                    var value = sourceProperty.GetValue(efile, null);
                    // Null source values are skipped, so the destination keeps its default. A
                    // boxed value type is never null and is always copied.
                    if (value != null)
                    {
                        // set the value on this class from the XML data value
                        destinationProperty.SetValue(this, value, null);

                        // determine if there's a IdSpecified assignment
                        var specifiedName = string.Format("{0}Specified", destinationProperty.Name);
                        // For example, copying TaxYear would also set a TaxYearSpecified property,
                        // if one existed, to true. This follows the XmlSerializer convention for
                        // marking optional elements as present.
                        var specifiedProperty = destinationProperties.SingleOrDefault(
                            p => p.Name.Equals(specifiedName, StringComparison.InvariantCultureIgnoreCase));

                        if (specifiedProperty != null)
                        {
                            // Set the specified value to true
                            specifiedProperty.SetValue(this, true, null);
                        }
                    }
                }
            }
        }

        #region ICABusinessEfile Members
        /// <summary>
        /// Gets or sets EFIN
        /// </summary>
        public string Efin { get; set; }

        /// <summary>
        /// The COM interface's name for Efin.
        /// </summary>
        string ICABusinessEfile.EFIN { get { return Efin; } set { Efin = value; } }

        /// <summary>
        /// Typed with the CA proxy enum; the interface member of the same name is implemented
        /// explicitly further down.
        /// </summary>
        public CBPTypes.CAGovernmentCodeType GovernmentCode { get; set; }

        public CBPTypes.CAReturnType SubmissionType { get; set; }

        /// <summary>
        /// Gets or sets TaxYear
        /// </summary>
        public string TaxYear { get; set; }

        public CBPTypes.CASubmissionCategoryType SubmissionCategory { get; set; }
       
        /// <summary>
        /// Gets or sets Tin
        /// </summary>
        public string CABusinessEntityId { get; set; }

        /// <summary>
        /// Gets or sets the name control.
        /// </summary>
        /// <value>The name control.</value>
        public string NameControl { get; set; }

        /// <summary>
        /// Gets or sets the IRSSubmission ID.
        /// </summary>
        /// <value>The IRS submission id.</value>
        public string IRSSubmissionId { get; set; }
        #region new properties
        public string submissionManifestVersion { get; set; }

        public string importedIrsSchemaVersion { get; set; }
        #endregion
        #endregion

        #region ITwEfile Members
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets TIN associated with the submission
        /// </summary>
        public string Tin { get; set; }

        /// <summary>
        /// Gets or sets DocumentGuid package
        /// </summary>
        public string Package { get; set; }

        /// <summary>
        /// Gets or sets the DE Receiver AgencyId 
        /// </summary>
        public string AgencyId { get; set; }

        /// <summary>
        /// Gets or sets the DE Receiver StateId 
        /// </summary>
        public string StateId { get; set; }

        /// <summary>
        /// Gets or sets the DE target (State/Federal)
        /// </summary>
        public EFileAgencyTarget AgencyTarget { get; set; }

        /// <summary>
        /// Gets or sets the submission extension type (e.g., Extension of Tiem to File a Return)
        /// </summary>
        public string ExtensionType { get; set; }

        public string ReturnKind { get; set; }

        /// <summary>
        /// Gets or sets the Data
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// Gets or sets Created date
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// Gets or sets server-side unique submission ID
        /// </summary>
        public string SubmissionId { get; set; }

        /// <summary>
        /// Gets or sets the submission GovernmentCode on the submission server
        /// </summary>
        GovernmentCodeType ITwEfile.GovernmentCode
        {
            get
            {
                // The getter is computed from this object by the extension method and never reads
                // govtCodeType.
                return ICaliforniaIndividualTwEfileExtension.GovernmentCode(this);
            }
            set
            {
                // The assigned value is kept only in govtCodeType; the getter does not return it.
                this.govtCodeType = value;
            }
        }

        #region Submission Manifest properties
        public IRSSubmissionManifestFederalSubmissionType FederalSubmissionType { get; set; }

        public DateTime TaxPeriodBeginDate { get; set; }

        public DateTime TaxPeriodEndDate { get; set; }

        public string StateSubmissionType { get; set; }

        SubmissionCategoryType ITwEfile.SubmissionCategory
        {
            get
            {
                // The getter derives the value through CaBusinessSubmissionCategoryType and never
                // reads subCategory, so a value that is set is not read back.
                return (SubmissionCategoryType)Enum.Parse(typeof(SubmissionCategoryType), this.CaBusinessSubmissionCategoryType().ToString());
            }
            set
            {
                this.subCategory = value;
            }
        }

        public string[] Items { get; set; }

        public ItemsChoiceType[] ItemsElementName { get; set; }

        public string FederalEIN { get; set; }

        public string PrimarySSN { get; set; }

        public string PrimaryNameControl { get; set; }

        public string SpouseSSN { get; set; }

        public string SpouseNameControl { get; set; }

        public string TempId { get; set; }

        public string StateSchemaVersion { get; set; }

        public bool StateRequiresFederalCopy { get; set; }

        public byte[] FederalCopyBytes { get; set; }

        public int AttachmentCount { get; set; }

        public string AttachmentLocation { get; set; }

        public byte[] FederalEfileBytes { get; set; }

        public string[] CustomAgencyFields { get; set; }
        #endregion
        #endregion

    }

    /// <summary>
    /// Redeclares the CA-specific typed members, and uses new to redeclare AttachmentCount and
    /// AttachmentLocation, hiding the members of the same name on the base interfaces.
    /// </summary>
    public interface ICaBusinessDefaultEfile : ITwEfile, IEfile
    {
        CBPTypes.CAGovernmentCodeType GovernmentCode { get; set; }
        CBPTypes.CAReturnType SubmissionType { get; set; }
        CBPTypes.CASubmissionCategoryType SubmissionCategory { get; set; }
        new int AttachmentCount { get; set; }
        new string AttachmentLocation { get; set; }
    }
}
