/*
 * Builds an ITwEfile snapshot from another efile by copying property values through reflection.
 * The constructor stores the source and then matches each public property of this object's runtime
 * type to a source property of the same name, ignoring case. It copies each non-null value and
 * sets a matching "Specified" flag to true when such a property exists. Afterwards most properties
 * are stored values independent of the source, but GovernmentCode still reads through to the
 * wrapped efile.
 */
using System;
using System.Linq;
using System.Reflection;
using Sollavo.Taxes.ElectronicFiling;
using Sollavo.Taxes.ElectronicFiling.Proxy;

namespace CA.Individual.Default
{
  public class CaIndividualDefaultEfile : ITwEfile, IEfile
  {
    /// <summary>
    /// The parameterless form copies its values from a fresh TwEfile.
    /// </summary>
    public CaIndividualDefaultEfile() : this(new TwEfile())
    {
    }

    public CaIndividualDefaultEfile(ITwEfile efile)
    {
      // The field must be set before population, which reads from it; a null efile fails with
      // NullReferenceException at the GetType call.
      this.efile = efile;
      PopulateEfilePropertiesFromEfileData();
    }

    private void PopulateEfilePropertiesFromEfileData()
    {
      // Both lists come from runtime types, so properties added by the source's concrete class or
      // by a subclass of this one also take part.
      var properties = efile.GetType().GetProperties();
      var currentProperties = GetType().GetProperties();

      foreach (var destinationProperty in currentProperties)
      {
        // SingleOrDefault throws InvalidOperationException if two source properties differ only by
        // case; no match leaves the destination at its default.
        var sourceProperty =
          properties.Where(p => p.Name.Equals(destinationProperty.Name, StringComparison.InvariantCultureIgnoreCase)).
            SingleOrDefault();
        if (sourceProperty != null)
        {
          var sourceValue = sourceProperty.GetValue(efile, null);
          // Value-type properties box to non-null objects, so they are always copied; only null
          // references are skipped, e.g. a null source SpouseSSN leaves SpouseSSN null here.
          if (sourceValue != null)
          {
            // SetValue throws ArgumentException if the source property's type cannot be assigned
            // to the destination's.
            destinationProperty.SetValue(this, sourceValue, null);

            // PrimarySSN, for instance, would pair with PrimarySSNSpecified; no property declared
            // here ends in Specified, so this step only takes effect when the runtime type adds
            // one.
            var specifiedName = String.Format("{0}Specified", destinationProperty.Name);
            var specifiedPropertyInfo =
              currentProperties.Where(
                p => p.Name.Equals(specifiedName, StringComparison.InvariantCultureIgnoreCase)).SingleOrDefault();
            if (specifiedPropertyInfo != null)
            {
              specifiedPropertyInfo.SetValue(this, true, null);
            }
          }
        }
      }
    }

    public string SubmissionId { get; set; }

    public byte[] Data { get; set; }

    public string Efin { get; set; }

    public GovernmentCodeType GovernmentCode
    {
      // The getter ignores the copied value and always returns the wrapped efile's current
      // GovernmentCode, while the setter, called during population, stores into govtCode.
      get { return efile.GovernmentCode; }
      set { govtCode = value; }
    }

    public string SubmissionType { get; set; }

    public string TaxYear { get; set; }

    public int AttachmentCount { get; set; }

    public string AttachmentLocation { get; set; }

    public DateTime TaxPeriodBeginDate { get; set; }

    public DateTime TaxPeriodEndDate { get; set; }

    public Guid Id { get; set; }

    public string Tin { get; set; }

    public string Package { get; set; }

    public string AgencyId { get; set; }

    public string StateId { get; set; }

    public EFileAgencyTarget AgencyTarget { get; set; }

    public string ExtensionType { get; set; }

    public string ReturnKind { get; set; }

    public DateTime Created { get; set; }

    public string StateSubmissionType { get; set; }

    public SubmissionCategoryType SubmissionCategory { get; set; }

    public string NameControl { get; set; }

    public string TempId { get; set; }

    public string IRSSubmissionId { get; set; }

    public string StateSchemaVersion { get; set; }

    public IRSSubmissionManifestFederalSubmissionType FederalSubmissionType { get; set; }

    public string[] Items { get; set; }

    public ItemsChoiceType[] ItemsElementName { get; set; }

    public string FederalEIN { get; set; }

    public string PrimarySSN { get; set; }

    public string PrimaryNameControl { get; set; }

    public string SpouseSSN { get; set; }

    public string SpouseNameControl { get; set; }

    public bool StateRequiresFederalCopy { get; set; }

    public byte[] FederalEfileBytes { get; set; }

    public byte[] FederalCopyBytes { get; set; }

    public string importedIrsSchemaVersion { get; set; }

    public string submissionManifestVersion { get; set; }

    public string[] CustomAgencyFields { get; set; }

    private ITwEfile efile;
    private GovernmentCodeType govtCode;
  }
}
