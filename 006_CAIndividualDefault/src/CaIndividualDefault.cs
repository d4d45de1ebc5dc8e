/*
 * Packages a California individual return's submission manifest into a zip archive through the
 * inherited zipArchiveBuilder. Each AddManifest overload checks its arguments and then builds a
 * manifest with SubmissionManifestBuilder. For the Metadata path it passes the efile itself; for
 * any other path it passes a CASubmissionManifestType built from the efile. The result is loaded
 * into the shared submissionManifest document and written to the archive at GetManifestPath(path).
 * The overloads differ in what they write: the stream as built, the document after an XSLT file is
 * applied in place, or the output of a compiled transform.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using Sollavo.Taxes.ElectronicFiling;
using Sollavo.Taxes.ElectronicFiling.Proxy;
using Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core;
using Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core.Attributes;
using Sollavo.Taxes.ElectronicFiling.ZipArchiver;

namespace CA.Individual.Default
{
  /// <summary>
  /// The plugin name given here is the same string that SubmissionPackageTypeKey returns.
  /// </summary>
  [SubmissionPackagePlugin("CA.Individual.Default.Submission.dll")]
  public class CaIndividualDefault : DefaultSubmissionPackage, ISubmissionPackage
  {
    /// <summary>
    /// Supplies a new ZipArchiveBuilder; the other constructor accepts any IZipArchiveBuilder and
    /// hands it to the base class, so a caller can pass its own archive builder.
    /// </summary>
    public CaIndividualDefault() : this(new ZipArchiveBuilder())
    {
    }

    public CaIndividualDefault(IZipArchiveBuilder zipArchiveBuilder) : base(zipArchiveBuilder)
    {
    }

    public string SubmissionPackageTypeKey
    {
      get { return "CA.Individual.Default.Submission.dll"; }
    }

    /// <summary>
    /// The government code is always CAST; submission type and category come from ITwEfile
    /// extension methods rather than properties. The other fields are copied as they stand.
    /// </summary>
    private static CASubmissionManifestType GenerateSubmissionManifest(ITwEfile efile)
    {
      return new CASubmissionManifestType
               {
                   SubmissionId = efile.SubmissionId,
                   EFIN = efile.Efin,
                   CAIndividualGovernmentCode = CAGovernmentCodeType.CAST,
                   CAIndividualSubmissionType = efile.SubmissionType(),
                   TaxYear = efile.TaxYear,
                   CAIndividualSubmissionCategory = efile.SubmissionCategoryType(),
                   PrimarySSN = efile.PrimarySSN,
                   PrimaryNameControl = efile.PrimaryNameControl,
                   SpouseSSN = efile.SpouseSSN,
                   SpouseNameControl = efile.SpouseNameControl,
                   IRSSubmissionId = efile.IRSSubmissionId,
               };
    }

    public void AddManifest(SubmissionPackagePaths path, ITwEfile efile)
    {
      if (efile == null)
      {
        throw new ArgumentNullException("efile");
      }

      var agencyId = efile.AgencyId;

      Log.Debug("Generating manifest.");
      object efileToUse = efile;
      // For Metadata the raw efile goes to the manifest builder unchanged; any other path gets the
      // CA manifest type instead.
      if (path != SubmissionPackagePaths.Metadata)
      {
        // Only this overload wraps the efile; the wrapper copies the efile's readable property
        // values onto its own properties by name before the manifest fields are read from it.
        var ca = new CaIndividualDefaultEfile(efile);
        efileToUse = GenerateSubmissionManifest(ca);
      }
      using (var manifestStream = new SubmissionManifestBuilder().BuildSubmissionManifest(agencyId, efileToUse))
      {
        // Rewinding lets Load read the manifest from its first byte rather than from wherever the
        // builder left the stream.
        manifestStream.Position = 0;
        // submissionManifest is state shared with the base class, so after this call it holds the
        // latest manifest built by this instance.
        submissionManifest.Load(manifestStream);

        Log.Debug("Adding manifest to package.");
        var manifestPath = GetManifestPath(path);
        // The stream is disposed when the using block ends, right after Add returns.
        zipArchiveBuilder.Add(manifestPath, manifestStream);
        Log.Debug("Manifest successfully added to package.");
      }
    }

    public void AddManifest(SubmissionPackagePaths path, ITwEfile efile, string styleSheetUri)
    {
      if (efile == null)
      {
        throw new ArgumentNullException("efile");
      }
      if (string.IsNullOrEmpty(styleSheetUri))
      {
        throw new ArgumentNullException("styleSheetUri", "cannot be null or empty");
      }
      // The stylesheet argument is a file path and must exist on disk before any manifest work
      // starts, so a missing file fails here rather than during the transform.
      if (!File.Exists(styleSheetUri))
      {
        throw new FileNotFoundException("styleSheetUri", "XSLT not found");
      }

      var agencyId = efile.AgencyId;

      Log.Debug("Generating manifest.");
      object efileToUse = efile;
      if (path != SubmissionPackagePaths.Metadata)
      {
        // Unlike the two-argument overload, the efile is mapped directly, without the
        // CaIndividualDefaultEfile wrapper.
        efileToUse = GenerateSubmissionManifest(efile);
      }
      using (var manifestStream = new SubmissionManifestBuilder().BuildSubmissionManifest(agencyId, efileToUse))
      {
        manifestStream.Position = 0;
        submissionManifest.Load(manifestStream);

        using (var outputStream = new MemoryStream())
        {
          Log.Debug("Transforming manifest.");
          // Passed by ref, so the call may replace submissionManifest; whatever document the field
          // holds afterwards is what gets saved, and it remains in the field after this method
          // returns.
          XmlTransformer.DoTransformXml(
            ref submissionManifest, styleSheetUri, new XsltArgumentList(), new XsltSettings());
          submissionManifest.Save(outputStream);
          // Rewound after Save so the archive receives the transformed XML from its start.
          outputStream.Position = 0;
          Log.Debug("Adding manifest to package.");
          var manifestPath = GetManifestPath(path);
          zipArchiveBuilder.Add(manifestPath, outputStream);
          Log.Debug("Manifest successfully added to package.");
        }
      }
    }

    public void AddManifest(SubmissionPackagePaths path, ITwEfile efile, XslCompiledTransform transform)
    {
      if (efile == null)
      {
        throw new ArgumentNullException("efile");
      }
      if (transform == null)
      {
        throw new ArgumentNullException("transform");
      }

      var agencyId = efile.AgencyId;

      Log.Debug("Generating manifest.");
      object efileToUse = efile;
      if (path != SubmissionPackagePaths.Metadata)
      {
        efileToUse = GenerateSubmissionManifest(efile);
      }
      using (var manifestStream = new SubmissionManifestBuilder().BuildSubmissionManifest(agencyId, efileToUse))
      {
        manifestStream.Position = 0;
        submissionManifest.Load(manifestStream);

        using (var outputStream = new MemoryStream())
        {
          try
          {
            Log.Debug("Transforming manifest.");
            // The transform reads the loaded document through an XmlNodeReader and writes to
            // outputStream, leaving submissionManifest itself untransformed.
            transform.Transform(new XmlNodeReader(submissionManifest), new XsltArgumentList(), outputStream);
            Log.Debug("Manifest transformed successfully.");
          }
          catch (XsltException ex)
          {
            // Only XsltException is caught; it is logged and rethrown, so no manifest entry is
            // added when the transform fails.
            Log.ErrorException("Exception occured while transforming efile", ex);
            throw;
          }

          Log.Debug("Adding manifest to package.");
          var manifestPath = GetManifestPath(path);
          zipArchiveBuilder.Add(manifestPath, outputStream);
          Log.Debug("Manifest successfully added to package.");
        }
      }
    }
  }
}
