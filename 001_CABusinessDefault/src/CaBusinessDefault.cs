/*
 * Builds the manifest for a CA business submission package and adds it to the zip archive. Each
 * AddManifest overload maps an agency id of "CA" to "CABUS". For the StateSpecific path it hands
 * the efile itself to SubmissionManifestBuilder; for any other path it first maps the efile into a
 * CASubmissionManifestType. The resulting stream is loaded into the inherited submissionManifest
 * document. The two transform overloads then run an XSLT over it before the result is written into
 * the archive through zipArchiveBuilder at the path from GetManifestPath.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Sollavo.Taxes.ElectronicFiling;
using Sollavo.Taxes.ElectronicFiling.Proxy.CABusiness;
using Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core;
using Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core.Attributes;
using Sollavo.Taxes.ElectronicFiling.ZipArchiver;

namespace CA.Business.Default
{
    /// <summary>
    /// Creates State Submission package for CA Business submissions
    /// </summary>
    [SubmissionPackagePlugin("CA.Business.Default.Submission.dll")]
    public class CaBusinessDefault : DefaultSubmissionPackage, ISubmissionPackage
    {
        /// <summary>
        /// The parameterless constructor supplies a new ZipArchiveBuilder, so the package writes
        /// into its own archive.
        /// </summary>
        public CaBusinessDefault() : this(new ZipArchiveBuilder())
        {

        }

        /// <summary>
        /// CaBusinessDefault Ctor
        /// </summary>
        /// <param name="zipArchiveBuilder">Zip Archive Builder for the package</param>
        public CaBusinessDefault(IZipArchiveBuilder zipArchiveBuilder) : base(zipArchiveBuilder)
        {

        }

        public string SubmissionPackageTypeKey
        {
            // Returns the same string given to the SubmissionPackagePlugin attribute on the class.
            get { return "CA.Business.Default.Submission.dll"; }
        }

        /// <summary>
        /// Only this overload wraps the efile in CaBusinessDefaultEfile before mapping it, so the
        /// manifest reads the wrapper's reflected copy of the efile's properties. The other two
        /// overloads map the efile directly.
        /// </summary>
        public void AddManifest(SubmissionPackagePaths path, ITwEfile efile)
        {
            if (efile == null)
            {
                throw new ArgumentNullException("efile");
            }

            var agencyId = efile.AgencyId;
            // The comparison is case-sensitive, so only "CA" exactly is remapped and "ca" passes
            // through unchanged. A null AgencyId throws NullReferenceException here, after the
            // efile null check.
            if (agencyId.Equals("CA"))
            {
                agencyId = "CABUS";
            }

            Log.Debug("Generating manifest.");

            // For the StateSpecific path the builder receives the efile object itself rather than
            // a CASubmissionManifestType.
            var generatedManifest = (object)efile;
            if (path != SubmissionPackagePaths.StateSpecific)
            {
                var docManifest = new
                    CaBusinessDefaultEfile(efile);
                generatedManifest = GenerateSubmissionManifest(docManifest);
            }

            using (var tempManifest = new SubmissionManifestBuilder().BuildSubmissionManifest(agencyId, generatedManifest))
            {
                // Rewinds the stream to its start so Load reads the whole manifest, whatever
                // position the builder left it at.
                tempManifest.Position = 0;
                submissionManifest.Load(tempManifest);

                Log.Debug("Adding manifest to package.");
                var manifestPath = GetManifestPath(path);
                zipArchiveBuilder.Add(filePath: manifestPath, stream: tempManifest);
                Log.Debug("Manifest successfully added to package.");
            }
        }

        public void AddManifest(SubmissionPackagePaths path, ITwEfile efile, string styleSheetUri)
        {
            if (efile == null)
            {
                throw new ArgumentNullException("efile");
            }
            // Both null and "" are rejected with ArgumentNullException.
            if (string.IsNullOrEmpty(styleSheetUri))
            {
                throw new ArgumentNullException("styleSheetUri", "cannot be null or empty");
            }
            // The stylesheet must exist as a file on disk; a path that cannot be found raises
            // FileNotFoundException before any manifest is built.
            if (!File.Exists(styleSheetUri))
            {
                throw new FileNotFoundException("XSLT not found", styleSheetUri);
            }

            var agencyId = efile.AgencyId;
            if (agencyId.Equals("CA"))
            {
                agencyId = "CABUS";
            }

            Log.Debug("Generating manifest.");

            var generatedManifest = (object)efile;
            if (path != SubmissionPackagePaths.StateSpecific)
            {
                generatedManifest = GenerateSubmissionManifest(efile);
            }

            using (var tempManifest = new SubmissionManifestBuilder().BuildSubmissionManifest(agencyId, generatedManifest))
            {
                tempManifest.Position = 0;
                submissionManifest.Load(tempManifest);
                using (var transformedManifest = new MemoryStream())
                {
                    Log.Debug("Transforming manifest.");
                    // submissionManifest is passed by ref, so the call may replace the inherited
                    // document. Whatever document it holds afterwards is what Save writes.
                    XmlTransformer.DoTransformXml(
                        ref submissionManifest,
                        styleSheetUri,
                        new System.Xml.Xsl.XsltArgumentList(),
                        new System.Xml.Xsl.XsltSettings());
                    // The archive receives this transformed stream, not tempManifest.
                    submissionManifest.Save(transformedManifest);

                    Log.Debug("Adding manifest to package.");
                    var manifestPath = GetManifestPath(path);
                    zipArchiveBuilder.Add(filePath: manifestPath, stream: transformedManifest);
                    Log.Debug("Manifest successfully added to package.");
                }
            }
        }

        public void AddManifest(SubmissionPackagePaths path, ITwEfile efile, System.Xml.Xsl.XslCompiledTransform transform)
        {
            if (efile == null)
            {
                throw new ArgumentNullException("efile");
            }
            if (transform == null)
            {
                throw new ArgumentNullException("transform");
            }

            // Return agency id for formatter
            var agencyId = efile.AgencyId;
            if (agencyId.Equals("CA"))
            {
                agencyId = "CABUS";
            }

            Log.Debug("Generating manifest.");

            var generatedManifest = (object)efile;
            if (path != SubmissionPackagePaths.StateSpecific)
            {
                generatedManifest = GenerateSubmissionManifest(efile);
            }

            using (var tempManifest = new SubmissionManifestBuilder().BuildSubmissionManifest(agencyId, generatedManifest))
            {
                tempManifest.Position = 0;
                submissionManifest.Load(tempManifest);

                using (var transformedManifest = new MemoryStream())
                {
                    try
                    {
                        Log.Debug("Transforming manifest.");
                        // The transform reads the loaded document through an XmlNodeReader and
                        // writes only into transformedManifest. Unlike the stylesheet overload,
                        // submissionManifest itself keeps the untransformed manifest.
                        transform.Transform(
                            new System.Xml.XmlNodeReader(submissionManifest),
                            new System.Xml.Xsl.XsltArgumentList(),
                            transformedManifest);
                        Log.Debug("Manifest transformed successfully.");
                    }
                    catch (System.Xml.Xsl.XsltException xsltException)
                    {
                        // Only XsltException is logged here; the bare throw rethrows it with its
                        // original stack trace, so nothing is added to the archive.
                        Log.ErrorException("Exception occured while transforming efile", xsltException);
                        throw;
                    }

                    Log.Debug("Adding manifest to package.");
                    var manifestPath = GetManifestPath(path);
                    zipArchiveBuilder.Add(filePath: manifestPath, stream: transformedManifest);
                    Log.Debug("Manifest successfully added to package.");
                }
            }
        }

        /// <summary>
        /// Generate a un-validated manifest for CA Business.
        /// </summary>
        /// <param name="efile">User submitted efile</param>
        /// <returns>A validated manifest</returns>
        private static CASubmissionManifestType GenerateSubmissionManifest(ITwEfile efile)
        {
            // The government code is always the constant CAST. EFIN comes from Efin and
            // CABusinessEntityId from Tin; the submission type and category come from the efile's
            // CaBusinessSubmissionType and CaBusinessSubmissionCategoryType methods.
            return new CASubmissionManifestType
            {
                SubmissionId = efile.SubmissionId,
                EFIN = efile.Efin,
                CABusinessGovernmentCode = CAGovernmentCodeType.CAST,
                CABusinessSubmissionType = efile.CaBusinessSubmissionType(),
                TaxYear = efile.TaxYear,
                CABusinessSubmissionCategory = efile.CaBusinessSubmissionCategoryType(),
                CABusinessEntityId = efile.Tin,
                NameControl = efile.NameControl,
                IRSSubmissionId = efile.IRSSubmissionId
            };
        }
    }
}
