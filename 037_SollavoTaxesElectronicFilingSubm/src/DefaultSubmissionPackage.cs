using Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core.Attributes;
using Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core.Properties;
using Sollavo.Taxes.ElectronicFiling.ZipArchiver;
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using System.IO;
    using System.Xml.XPath;
using System.Reflection;
using NLog;
using Sollavo.Taxes;

namespace Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core
{
    /// <summary>
    /// The default submission package.
    /// </summary>
    [SubmissionPackagePlugin("Default.Submission.dll")]
    public class DefaultSubmissionPackage : ISubmissionPackage
    {
        /// <summary>
        /// The max submission package size byte count.
        /// </summary>
        private const long maxSubmissionPackageSizeByteCount = int.MaxValue; // Making our own max limit due to the .NET max byte array limit.

        /// <summary>
        /// The binary attachment.
        /// </summary>
        protected BinaryAttachment binaryAttachment;

        /// <summary>
        /// The submission id.
        /// </summary>
        protected string submissionId;

        /// <summary>
        /// The submission manifest.
        /// </summary>
        protected XmlDocument submissionManifest;

        /// <summary>
        /// The submission manifest transform.
        /// </summary>
        protected XslCompiledTransform submissionManifestTransform;

        /// <summary>
        /// The efile.
        /// </summary>
        protected IEfile efile;

        /// <summary>
        /// The td efile, ct-1, wvefile etc
        /// </summary>
        protected ITwEfile twEfile;

        /// <summary>
        /// The irs efile.
        /// </summary>
        protected IEfile irsEfile;

        /// <summary>
        /// The attachments.
        /// </summary>
        protected IBinaryAttachmentCollection attachments;

        /// <summary>
        /// The irs attachments.
        /// </summary>
        protected IBinaryAttachmentCollection irsAttachments;

        /// <summary>
        /// The zip archive builder.
        /// </summary>
        protected IZipArchiveBuilder zipArchiveBuilder;

        /// <summary>
        /// The logger.
        /// </summary>
        public static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultSubmissionPackage"/> class.
        /// </summary>
        public DefaultSubmissionPackage(): this(new ZipArchiveBuilder())
        {             
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultSubmissionPackage"/> class.
        /// </summary>
        /// <param name="zipArchiveBuilder">
        /// The zip archive builder.
        /// </param>
        public DefaultSubmissionPackage(IZipArchiveBuilder zipArchiveBuilder)
        {
            Log.Debug("Submission Package Type: Default.Submission.dll");
            this.zipArchiveBuilder = zipArchiveBuilder;
            // The manifest document is set up with no external resolution.
            this.submissionManifest = new XmlDocument();
            this.submissionManifest.XmlResolver = null;
            this.submissionManifestTransform = new XslCompiledTransform();
            // Both attachment collections start empty, so Attachments and IrsAttachments are not
            // null after construction.
            this.attachments = new BinaryAttachmentCollection();
            this.irsAttachments = new BinaryAttachmentCollection();
        }

        #region Public Static Methods

        /// <summary>
        /// Copies an embedded resource of this assembly to path/name, creating the directory if
        /// needed and overwriting any existing file. name must be the exact resource name, because
        /// it is also used as the output file name.
        /// </summary>
        public static void DeployItem(string path, string name)
        {
            // Create deploy dir if doesn't exist.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            using (Stream stream = GetResourceData(name))
            {
                File.WriteAllBytes(Path.Combine(path, name), GetBytes(stream));
            }
        }

        #endregion

        #region Interface Properties

        /// <summary>
        /// Gets the submission package type key.
        /// </summary>
        public string SubmissionPackageTypeKey
        {
            get
            {
                return "Default.Submission.dll";
            }
        }

        /// <summary>
        /// Gets the submission id.
        /// </summary>
        public string SubmissionID
        {
            get
            {
                return this.submissionId;
            }
        }

        /// <summary>
        /// Gets the submission manifest.
        /// </summary>
        public XmlDocument SubmissionManifest
        {
            get
            {
                return this.submissionManifest;
            }
        }

        /// <summary>
        /// Gets the submission manifest transform.
        /// </summary>
        public XslCompiledTransform SubmissionManifestTransform
        {
            get
            {
                return this.submissionManifestTransform;
            }
        }

        /// <summary>
        /// Gets the efile.
        /// </summary>
        public IEfile Efile
        {
            get
            {
                return this.efile;
            }
        }

        /// <summary>
        /// Gets the td efile, ct-1, wvefile etc
        /// </summary>
        public ITwEfile TwEfile
        {
            get
            {
                return this.twEfile;
            }
        }

        /// <summary>
        /// Gets the irs efile.
        /// </summary>
        public IEfile IrsEfile
        {
            get
            {
                return this.irsEfile;
            }
        }

        /// <summary>
        /// Gets the attachments.
        /// </summary>
        public IBinaryAttachmentCollection Attachments
        {
            get
            {
                return this.attachments;
            }
        }

        /// <summary>
        /// Gets the irs attachments.
        /// </summary>
        public IBinaryAttachmentCollection IrsAttachments
        {
            get
            {
                return this.irsAttachments;
            }
        }

        #endregion

        #region Interface Methods

        /// <summary>
        /// Adds the efile.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="efileFileNamePath">
        /// The efile file name path.
        /// </param>
        /// <param name="submissionId">
        /// The submission id.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        /// <exception cref="FileNotFoundException">
        /// </exception>
        public void AddEfile(SubmissionPackagePaths path, string efileFileNamePath, string submissionId)
        {
            if (string.IsNullOrEmpty(efileFileNamePath))
            {
                throw new ArgumentNullException(efileFileNamePath);
            }

            if (!File.Exists(efileFileNamePath))
            {
                throw new FileNotFoundException(efileFileNamePath);
            }

            // The file content goes to the byte overload, which rejects empty content and stores
            // the submission id.
            var efileBytes = File.ReadAllBytes(efileFileNamePath);
            this.AddEfile(path, submissionId, efileBytes);
        }

        /// <summary>
        /// Adds the efile.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="efile">
        /// The efile.
        /// </param>
        public void AddEfile(SubmissionPackagePaths path, IEfile efile)
        {
            // An empty stylesheet URI means the efile is packaged without a transform.
            this.AddEfile(path, efile, "");
        }

        /// <summary>
        /// The add efile.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="efile">
        /// The efile.
        /// </param>
        /// <param name="styleSheetUri">
        /// The style sheet uri.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        public void AddEfile(SubmissionPackagePaths path, IEfile efile, string styleSheetUri)
        {
            if (efile == null)
            {
                throw new ArgumentNullException("efile");
            }

            // SetEfile stores the efile and its id before the XML is parsed, so a load or
            // transform failure still leaves them set.
            this.SetEfile(path, efile);
            Log.Debug("Adding efile to package.");
            using (var stream = new MemoryStream(efile.Data))
            {
                this.AddEfile(path, efile.SubmissionId, styleSheetUri, stream);
            }
        }

        /// <summary>
        /// The add efile.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="submissionId">
        /// The submission id.
        /// </param>
        /// <param name="efile">
        /// The efile.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        public void AddEfile(SubmissionPackagePaths path, string submissionId, byte[] efile)
        {
            this.AddEfile(path, submissionId, efile, "");
        }

        /// <summary>
        /// The add efile.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="submissionId">
        /// The submission id.
        /// </param>
        /// <param name="efile">
        /// The efile.
        /// </param>
        /// <param name="styleSheetUri">
        /// The style sheet uri.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        /// <exception cref="Exception">
        /// </exception>
        public void AddEfile(SubmissionPackagePaths path, string submissionId, byte[] efile, string styleSheetUri)
        {
            // An empty id is rejected because Build() names the package file after it.
            if (string.IsNullOrEmpty(submissionId))
            {
                throw new ArgumentNullException(submissionId);                
            }

            // Empty data is rejected before the id is stored, so a failed call leaves any earlier
            // id in place.
            if (efile.Length <= 0)
            {
                throw new Exception("efile byte length range check error.");
            }

            Log.Debug("Adding efile to package.");

            // Store submission id
            this.submissionId = submissionId;
            using (var stream = new MemoryStream(efile))
            {
                this.AddEfile(path, submissionId, styleSheetUri, stream);
            }
        }

        /// <summary>
        /// The add efile.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="submissionId">
        /// The submission id.
        /// </param>
        /// <param name="efile">
        /// The efile.
        /// </param>
        /// <param name="transform">
        /// The transform.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        public void AddEfile(SubmissionPackagePaths path, string submissionId, byte[] efile, XslCompiledTransform transform)
        {
            if (efile == null)
            {
                throw new ArgumentNullException("efile");
            }

            if (transform == null)
            {
                throw new ArgumentNullException("transform");
            }

            Log.Debug("Adding efile to package.");
            this.submissionId = submissionId;
            var xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            using (var stream = new MemoryStream(efile))
            {
                stream.Position = 0;
                xmlDoc.Load(stream);

                // Do transform
                try
                {
                    Log.Debug("Transforming efile");
                    using (var compiledXslt = new MemoryStream())
                    {
                        // The transform output is loaded back into xmlDoc, so the stylesheet must
                        // produce a well-formed XML document. That result, not the input, is what
                        // gets packaged.
                        transform.Transform(new XmlNodeReader(xmlDoc), new XsltArgumentList(), compiledXslt);
                        Log.Debug("Transforming completed.");
                        compiledXslt.Position = 0;
                        xmlDoc.Load(compiledXslt);
                    }
                }
                catch (XsltException exc)
                {
                    Log.ErrorException("Exception occured while transforming efile", exc);
                    throw;
                }

                using (var ms = new MemoryStream())
                {
                    using (
                        StreamWriter sw = new StreamWriter(ms, new System.Text.UTF8Encoding(false)))
                    {
                        xmlDoc.Save(sw);
                        // Add runs while the writer is still open because disposing it also closes
                        // ms. The content is UTF-8 without a byte order mark.
                        this.zipArchiveBuilder.Add(GetEfileSubmissionPackagePath(path, submissionId), ms);
                        Log.Debug("Efile successfully added to package.");
                    }
                }
            }
        }

        /// <summary>
        /// The add efile.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="efile">
        /// The efile.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        public void AddEfile(SubmissionPackagePaths path, ITwEfile efile)
        {
            this.AddEfile(path, efile, "");
        }

        /// <summary>
        /// The add efile.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="efile">
        /// The efile.
        /// </param>
        /// <param name="styleSheetUri">
        /// The style sheet uri.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        public void AddEfile(SubmissionPackagePaths path, ITwEfile efile, string styleSheetUri)
        {
            if (efile == null)
            {
                throw new ArgumentNullException("efile");
            }

            this.SetEfile(path, efile);
            Log.Debug("Adding efile to package.");
            using (var stream = new MemoryStream(efile.Data))
            {
                this.AddEfile(path, efile.SubmissionId, styleSheetUri, stream);
            }
        }

        /// <summary>
        /// The add efile.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="efile">
        /// The efile.
        /// </param>
        /// <param name="transform">
        /// The transform.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        public void AddEfile(SubmissionPackagePaths path, ITwEfile efile, XslCompiledTransform transform)
        {
            if (efile == null)
            {
                throw new ArgumentNullException("efile");
            }

            if (transform == null)
            {
                throw new ArgumentNullException("transform");
            }

            // Besides storing the efile for the root paths, this records its submission id for
            // Build().
            this.SetEfile(path, efile);
            Log.Debug("Adding efile to package.");
            var xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            using (var stream = new MemoryStream(efile.Data))
            {
                stream.Position = 0;
                xmlDoc.Load(stream);
                using (var ms = new MemoryStream())
                {
                    using (
                        StreamWriter sw = new StreamWriter(ms, new System.Text.UTF8Encoding(false)))
                    {
                        xmlDoc.Save(sw);
                        using (var compiledXslt = new MemoryStream())
                        {
                            try
                            {
                                Log.Debug("Transforming efile");
                                transform.Transform(new XmlNodeReader(xmlDoc), new XsltArgumentList(), compiledXslt);
                                Log.Debug("Transforming completed.");
                            }
                            catch (XsltException exc)
                            {
                                Log.ErrorException("Exception occured while transforming efile", exc);
                                throw;
                            }

                            // The entry is named from the efile's own SubmissionId, and its
                            // content is the raw transform output, not reloaded as an XmlDocument.
                            this.zipArchiveBuilder.Add(GetEfileSubmissionPackagePath(path, efile.SubmissionId), compiledXslt);
                            Log.Debug("Efile successfully added to package.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the manifest.
        /// </summary>
        /// <param name="path">
        /// Location of the manifest
        /// </param>
        /// <param name="manifest">
        /// Bytes of the manifest data to add.
        /// </param>
        public void AddManifest(SubmissionPackagePaths path, byte[] manifest)
        {
            this.AddManifest(path, manifest, "");
        }

        /// <summary>
        /// The add manifest.
        /// </summary>
        /// <param name="path">
        /// Location of the manifest
        /// </param>
        /// <param name="manifest">
        /// Bytes of the manifest data to add.
        /// </param>
        /// <param name="styleSheetUri">
        /// The style sheet uri.
        /// </param>
        /// <exception cref="Exception">
        /// </exception>
        public void AddManifest(SubmissionPackagePaths path, byte[] manifest, string styleSheetUri)
        {
            if (manifest.Length <= 0)
            {
                throw new Exception("manifest byte length range check error.");
            }

            Log.Debug("Adding manifest to package.");
            using (var stream = new MemoryStream(manifest))
            {
                this.AddManifest(path, stream, styleSheetUri);
            }
        }

        /// <summary>
        /// The add manifest.
        /// </summary>
        /// <param name="path">
        /// Location of the manifest
        /// </param>
        /// <param name="manifest">
        /// Bytes of the manifest data to add.
        /// </param>
        /// <param name="transform">
        /// The transform.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        public void AddManifest(SubmissionPackagePaths path, byte[] manifest, XslCompiledTransform transform)
        {
            if (transform == null)
            {
                throw new ArgumentNullException("transform");
            }

            Log.Debug("Adding manifest to package.");
            using (var manifestStream = new MemoryStream(manifest))
            {
                manifestStream.Position = 0;
                // submissionManifest is replaced with the caller's bytes, so SubmissionManifest
                // reflects this call even though the packaged entry comes from the transform
                // output.
                this.submissionManifest.Load(manifestStream);
                AddEfileNamespacePrefixToManifest(ref submissionManifest);
                using (var manifestStreamResult = new MemoryStream())
                {
                    // The transform reads the original bytes again from position 0, not
                    // submissionManifest. The efile prefix added above is therefore in the
                    // SubmissionManifest property but not in the transform input.
                    manifestStream.Position = 0;
                    // DTDs in the manifest are ignored, and no external resources are fetched
                    // while the transform input is read.
                    var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                    var xpathDoc = new XPathDocument(XmlReader.Create(manifestStream, readerSettings));
                    var argsList = new XsltArgumentList();

                    try
                    {
                        Log.Debug("Transforming manifest.");
                        transform.Transform(xpathDoc, argsList, manifestStreamResult);
                        Log.Debug("Manifest transformed successfully.");
                    }
                    catch (XsltException exc)
                    {
                        Log.ErrorException("Exception occured while transforming efile", exc);
                        throw;
                    }

                    Log.Debug("Adding manifest to package.");
                    // The transform output is packaged exactly as the stylesheet produced it,
                    // without being reloaded as an XmlDocument.
                    this.zipArchiveBuilder.Add(
                        SubmissionPackagePaths.manifest + PackagerConstants.ManifestFileName, manifestStreamResult);
                    Log.Debug("Manifest successfully added to package.");
                }
            }
        }

        /// <summary>
        /// The add manifest.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="efile">
        /// The efile.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        public void AddManifest(SubmissionPackagePaths path, IEfile efile)
        {
            this.AddManifest(path, efile, "");
        }

        /// <summary>
        /// The add manifest.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="efile">
        /// The efile.
        /// </param>
        /// <param name="styleSheetUri">
        /// The style sheet uri.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        public void AddManifest(SubmissionPackagePaths path, IEfile efile, string styleSheetUri)
        {
            // The nonresident change stays off on this path.
            this.AddManifest(path, efile, styleSheetUri, false);
        }

        /// <summary>
        /// The add manifest.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="efile">
        /// The efile.
        /// </param>
        /// <param name="styleSheetUri">
        /// The style sheet uri.
        /// </param>
        /// <param name="applyTWOCANonResHack">
        /// applying TWOCA nonresident hack 
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        public void AddManifest(SubmissionPackagePaths path, IEfile efile, string styleSheetUri, bool applyTWOCANonResHack = false)
        {
            if (efile == null)
            {
                throw new ArgumentNullException("efile");
            }

            string agencyId = efile.AgencyId;

            // Generate manifest.
            Log.Debug("Generating manifest.");
            using (var manifestStream =
                new SubmissionManifestBuilder().BuildSubmissionManifest(agencyId, efile))
            {
                this.AddManifest(path, manifestStream, styleSheetUri, applyTWOCANonResHack);
            }
        }

        /// <summary>
        /// The add manifest.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="efile">
        /// The efile.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        public void AddManifest(SubmissionPackagePaths path, ITwEfile efile)
        {
            this.AddManifest(path, efile, "");
        }

        /// <summary>
        /// The add manifest.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="efile">
        /// The efile.
        /// </param>
        /// <param name="styleSheetUri">
        /// The style sheet uri.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        public void AddManifest(SubmissionPackagePaths path, ITwEfile efile, string styleSheetUri)
        {
            if (efile == null)
            {
                throw new ArgumentNullException("efile");
            }

            string agencyId = efile.AgencyId;

            // Generate manifest.
            Log.Debug("Generating manifest.");
            using (var manifestStream =
                new SubmissionManifestBuilder().BuildSubmissionManifest(agencyId, efile))
            {
                this.AddManifest(path, manifestStream, styleSheetUri);
            }
        }

        /// <summary>
        /// The add manifest.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="efile">
        /// The efile.
        /// </param>
        /// <param name="transform">
        /// The transform.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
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

            string agencyId = efile.AgencyId;

            // Generate manifest.
            Log.Debug("Generating manifest.");
            using (var manifestStream =
                new SubmissionManifestBuilder().BuildSubmissionManifest(agencyId, efile))
            {
                manifestStream.Position = 0;
                this.submissionManifest.Load(manifestStream);
                // The prefix is declared before the transform so the stylesheet input carries the
                // efile namespace declaration.
                AddEfileNamespacePrefixToManifest(ref submissionManifest);
                using (var ms = new MemoryStream())
                {
                    Log.Debug("Transforming manifest.");
                    // The result is reloaded into submissionManifest, so the property and the
                    // packaged entry both hold the transformed manifest. Neither the federal
                    // update nor the nonresident change runs on this overload.
                    transform.Transform(new XmlNodeReader(this.submissionManifest), new XsltArgumentList(), ms);
                    Log.Debug("Manifest transformed successfully.");
                    ms.Position = 0;
                    this.submissionManifest.Load(ms);
                    var manifestOutput = new MemoryStream();
                    using (
                        StreamWriter sw = new StreamWriter(manifestOutput, new System.Text.UTF8Encoding(false)))
                    {
                        this.submissionManifest.Save(sw);

                        Log.Debug("Adding manifest to submission package.");
                        string fileName = GetManifestPath(path);

                        this.zipArchiveBuilder.Add(fileName, manifestOutput);
                        Log.Debug("Manifest successfully added to package.");
                    }
                }
            }
        }
        #endregion
        
        /// <summary>
        /// The add attachment.
        /// </summary>
        /// <param name="attachmentFileName">
        /// The attachment file name.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        /// <exception cref="FileNotFoundException">
        /// </exception>
        public void AddAttachment(string attachmentFileName)
        {
            if (string.IsNullOrEmpty(attachmentFileName))
            {
                throw new ArgumentNullException("attachmentFileName");
            }

            if (!File.Exists(attachmentFileName))
            {
                throw new FileNotFoundException(attachmentFileName + "not found!");
            }

            Log.Debug("Adding binary attachment zip " + attachmentFileName + " to package.");
            using (var fileStream = new FileStream(attachmentFileName, FileMode.Open))
            {
                // The whole container is read into memory in one piece before it is unpacked.
                var fileStreamXmlByteArray = new byte[fileStream.Length];

                fileStream.Position = 0;
                fileStream.Read(fileStreamXmlByteArray, 0, fileStreamXmlByteArray.Length);

                this.AddAttachment(attachmentFileName, fileStreamXmlByteArray);
            }

            // The source file is deleted only after its contents have been added. If any step
            // above throws, the file stays on disk.
            File.Delete(attachmentFileName);
        }

        /// <summary>
        /// The add attachment.
        /// </summary>
        /// <param name="attachmentFileName">
        /// The attachment file name.
        /// </param>
        /// <param name="attachmentZip">
        /// The attachment zip data in bytes.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// </exception>
        public void AddAttachment(string attachmentFileName, byte[] attachmentZip)
        {
            if (string.IsNullOrEmpty(attachmentFileName))
            {
                throw new ArgumentNullException("attachmentFileName");
            }

            if (attachmentZip.Length <= 0)
            {
                throw new ArgumentOutOfRangeException("attachmentZip");
            }

            // TPPs add state attachments, but this write to binary attachment container.
            using (var zipStream = new MemoryStream(attachmentZip))
            {
                // The bytes must form a zip archive. An archive with no entries adds nothing and
                // raises no error.
                var extractor = new ZipArchiveExtractor(zipStream);
                var attachmentList = extractor.ArchiveEntryFileNames;

                if (attachmentList.Count >= 1)
                {
                    foreach (var attachment in attachmentList)
                    {
                        var bytes = extractor.GetFileBytes(attachment);
                        // Entries are copied flat under their own names. For example, entry
                        // "w2.pdf" becomes "attachment/w2.pdf".
                        var path = SubmissionPackagePaths.attachment + "/" + attachment;

                        this.zipArchiveBuilder.Add(path, bytes);
                    }
                }
            }

            Log.Debug("Binary Attachment added successfully.");
        }

        /// <summary>
        /// The add attachment.
        /// </summary>
        /// <param name="attachment">
        /// The attachment.
        /// </param>
        public void AddAttachment(IBinaryAttachment attachment)
        {
            Log.Debug("Adding Federal Binary Attachment to package.");
            // The attachment is recorded in Attachments before the size check. One larger than
            // MaxAllowedAttachmentSize stays in the collection but is left out of the archive,
            // with no error.
            this.attachments.Add(attachment);
            using (var stream = new MemoryStream(attachment.Data))
            {
                // The bound is inclusive: data exactly MaxAllowedAttachmentSize bytes long is
                // still added.
                if (stream.Length <= PackagerConstants.MaxAllowedAttachmentSize)
                {
                    // The archive entry is named after DocumentName, so DocumentName has to be
                    // set.
                    this.zipArchiveBuilder.Add(SubmissionPackagePaths.attachment + "/" + attachment.DocumentName, stream);
                }
            }

            Log.Debug("Binary Attachment added successfully.");
        }

        /// <summary>
        /// The add federal attachment.
        /// </summary>
        /// <param name="attachmentFileName">
        /// The attachment file name.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        /// <exception cref="FileNotFoundException">
        /// </exception>
        public void AddFederalAttachment(string attachmentFileName)
        {
            if (string.IsNullOrEmpty(attachmentFileName))
            {
                throw new ArgumentNullException("attachmentFileName", "attachmentFileName cannot be null or empty!");
            }

            if (!File.Exists(attachmentFileName))
            {
                throw new FileNotFoundException(attachmentFileName + "not found!");
            }

            Log.Debug("Adding Federal Binary Attachment to package.");
            using (var fileStream = new FileStream(attachmentFileName, FileMode.Open))
            {
                var fileStreamXmlByteArray = new byte[fileStream.Length];

                fileStream.Position = 0;
                fileStream.Read(fileStreamXmlByteArray, 0, fileStreamXmlByteArray.Length);

                this.AddFederalAttachment(attachmentFileName, fileStreamXmlByteArray);
            }

            File.Delete(attachmentFileName);
        }

        /// <summary>
        /// The add federal attachment.
        /// </summary>
        /// <param name="attachmentFileName">
        /// The attachment file name.
        /// </param>
        /// <param name="attachmentZip">
        /// The attachment zip data in bytes.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// </exception>
        public void AddFederalAttachment(string attachmentFileName, byte[] attachmentZip)
        {
            if (string.IsNullOrEmpty(attachmentFileName))
            {
                throw new ArgumentNullException("attachmentFileName", "attachmentFileName cannot be null or empty!");
            }

            if (attachmentZip.Length <= 0)
            {
                throw new ArgumentOutOfRangeException("attachmentZip", "Attachment container cannot be empty!");
            }

            // TPPs add state attachments, but this write to binary attachment container.
            using (var zipStream = new MemoryStream(attachmentZip))
            {
                var extractor = new ZipArchiveExtractor(zipStream);
                var attachmentList = extractor.ArchiveEntryFileNames;

                if (attachmentList.Count >= 1)
                {
                    foreach (var attachment in attachmentList)
                    {
                        var bytes = extractor.GetFileBytes(attachment);
                        // Federal entries go under the IRS root. For example, entry "w2.pdf"
                        // becomes "irs/attachment/w2.pdf".
                        var path = SubmissionPackagePaths.irs + "/" + SubmissionPackagePaths.attachment + "/" + attachment;

                        this.zipArchiveBuilder.Add(path, bytes);
                    }
                }
            }

            Log.Debug("Federal Binary Attachment added successfully.");
        }

        /// <summary>
        /// The add federal attachment.
        /// </summary>
        /// <param name="attachment">
        /// The attachment.
        /// </param>
        public void AddFederalAttachment(IBinaryAttachment attachment)
        {
            Log.Debug("Adding Federal Binary Attachment as IBinaryAttachment to package.");
            // The attachment is recorded in IrsAttachments before the size check. One over the
            // limit stays in the collection but is left out of the archive, with no error.
            this.irsAttachments.Add(attachment);
            using (var stream = new MemoryStream(attachment.Data))
            {
                string path = SubmissionPackagePaths.irs + "/" + SubmissionPackagePaths.attachment;
                // The bound is inclusive, as for state attachments.
                if (stream.Length <= PackagerConstants.MaxAllowedAttachmentSize)
                {
                    this.zipArchiveBuilder.Add(path + "/" + attachment.DocumentName, stream);
                }
            }

            Log.Debug("Binary Attachment added successfully.");
        }

        /// <summary>
        /// The build.
        /// </summary>
        /// <exception cref="Exception">
        /// </exception>
        public void Build()
        {
            Log.Debug("Finalizing and building package.");
            // An id must come from an earlier AddEfile call. The file is written relative to the
            // current directory; for example, id "ABC123" gives "ABC123.zip".
            if (string.IsNullOrEmpty(SubmissionID))
            {
                throw new Exception("SubmissionID must be set");
            }

            this.Build(SubmissionID + ".zip");
        }

        /// <summary>
        /// The build.
        /// </summary>
        /// <param name="submissionPackageFileName">
        /// The submission package file name.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        public void Build(string submissionPackageFileName)
        {
            if (string.IsNullOrEmpty(submissionPackageFileName))
            {
                throw new ArgumentNullException("submissionPackageFileName");
            }

            // The whole archive is built as one byte array before it is written to disk.
            File.WriteAllBytes(submissionPackageFileName, this.zipArchiveBuilder.ToBytes());
            Log.Debug("Package built successfully.");
        }

        /// <summary>
        /// The to byte array.
        /// </summary>
        /// <returns>
        /// The package in bytes.
        /// </returns>
        /// <exception cref="Exception">
        /// </exception>
        public byte[] ToByteArray()
        {
            // The size is checked before ToBytes, so an oversized package fails with a clear
            // message rather than during array allocation. The limit is 2,147,483,647 bytes.
            if (this.zipArchiveBuilder.ByteCount() > maxSubmissionPackageSizeByteCount)
            {
                throw new Exception("submission package byte size exceeded");
            }

            return this.zipArchiveBuilder.ToBytes();
        }

        #region Protected Methods

        /// <summary>
        /// The add efile namespace prefix to manifest.
        /// </summary>
        /// <param name="xml">
        /// The xml.
        /// </param>
        protected static void AddEfileNamespacePrefixToManifest(ref XmlDocument xml)
        {
            // Declares the efile prefix on the root element. The document must already be loaded,
            // since an empty document has no root element.
            var efileNamespacePrefix = xml.CreateAttribute("xmlns:efile");
            efileNamespacePrefix.Value = "http://www.irs.gov/efile";
            xml.DocumentElement.SetAttributeNode(efileNamespacePrefix);
        }

        /// <summary>
        /// The get efile submission package path.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="submissionId">
        /// The submission id.
        /// </param>
        /// <returns>
        /// The get efile submission package path as a string.
        /// </returns>
        /// <exception cref="Exception">
        /// </exception>
        private static string GetEfileSubmissionPackagePath(SubmissionPackagePaths path, string submissionId)
        {
            // Only EfileRootPath and IrsRootPath are valid efile locations; any other value throws
            // below. An empty id falls back to the name "submission", giving submission.xml under
            // the efile root, with "irs/" in front for IrsRootPath.
            switch (path)
            {
                case SubmissionPackagePaths.EfileRootPath:
                case SubmissionPackagePaths.IrsRootPath:
                    if (string.IsNullOrEmpty(submissionId))
                    {
                        submissionId = "submission";
                    }

                    var efilePath = SubmissionPackagePaths.xml + "/"
                                       + submissionId + ".xml";
                    if (path == SubmissionPackagePaths.IrsRootPath)
                    {
                        efilePath = "irs/" + SubmissionPackagePaths.xml + "/" + submissionId + ".xml";
                    }

                    return efilePath;
            }

            throw new Exception("Invalid path for efile item");
        }

        /// <summary>
        /// The set efile.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="efile">
        /// The efile.
        /// </param>
        protected void SetEfile(SubmissionPackagePaths path, IEfile efile)
        {
            // Store submission id
            this.submissionId = efile.SubmissionId;

            // The efile is kept only for the two root paths. Other values still update the
            // submission id.
            switch (path)
            {
                case SubmissionPackagePaths.EfileRootPath:
                    this.efile = efile;
                    break;
                case SubmissionPackagePaths.IrsRootPath:
                    this.irsEfile = efile;
                    break;
            }
        }

        /// <summary>
        /// The get manifest path.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <returns>
        /// The get manifest path as a string.
        /// </returns>
        protected string GetManifestPath(SubmissionPackagePaths path)
        {
            // ManifestFileName already begins with "/", so no separator is added. Every path other
            // than IrsRootPath ends up at the root manifest location.
            switch (path)
            {
                case SubmissionPackagePaths.ManifestRootPath:
                    return SubmissionPackagePaths.manifest + PackagerConstants.ManifestFileName;
                case SubmissionPackagePaths.IrsRootPath:
                    return "irs/" + SubmissionPackagePaths.manifest + PackagerConstants.ManifestFileName;
            }

            return SubmissionPackagePaths.manifest + PackagerConstants.ManifestFileName;
        }

        /// <summary>
        /// The add efile.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="submissionId">
        /// The submission id.
        /// </param>
        /// <param name="styleSheetUri">
        /// The style sheet uri.
        /// </param>
        /// <param name="stream">
        /// The stream.
        /// </param>
        private void AddEfile(SubmissionPackagePaths path, string submissionId, string styleSheetUri, Stream stream)
        {
            var xmlDoc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities referenced by the
            // efile.
            xmlDoc.XmlResolver = null;
            // The stream is rewound because Load reads from the current position, and callers may
            // pass it positioned anywhere.
            stream.Position = 0;
            xmlDoc.Load(stream);

            // Process style sheet if present.
            if (!string.IsNullOrEmpty(styleSheetUri) && File.Exists(styleSheetUri))
            {
                try
                {
                    Log.Debug("Transforming efile");
                    XmlTransformer.DoTransformXml(ref xmlDoc, styleSheetUri, new XsltArgumentList(), new XsltSettings());
                    Log.Debug("Transforming completed.");
                }
                catch (XsltException exc)
                {
                    Log.ErrorException("Exception occured while transforming efile", exc);
                    throw;
                }
            }

            using (var ms = new MemoryStream())
            {
                using (
                    StreamWriter sw = new StreamWriter(ms, new System.Text.UTF8Encoding(false)))
                {
                    xmlDoc.Save(sw);
                    this.zipArchiveBuilder.Add(GetEfileSubmissionPackagePath(path, submissionId), ms);
                }
            }

            Log.Debug("Efile successfully added to package.");
        }

        /// <summary>
        /// Reads the given number of bytes from the start of a stream.
        /// </summary>
        /// <param name="source">
        /// The source stream.
        /// </param>
        /// <param name="count">
        /// The number of bytes to read.
        /// </param>
        /// <returns>
        /// The bytes read.
        /// </returns>
        private static byte[] GetBytes(Stream source, long count)
        {
            var bytes = new byte[count];
            // Reading always starts at position 0, whatever the stream's current position, so the
            // stream must be seekable.
            source.Position = 0;
            source.Read(bytes, 0, (int)count);
            return bytes;
        }

        /// <summary>
        /// Reads all bytes of a stream.
        /// </summary>
        /// <param name="source">
        /// The source stream.
        /// </param>
        /// <returns>
        /// The bytes read.
        /// </returns>
        private static byte[] GetBytes(Stream source)
        {
            return GetBytes(source, source.Length);
        }

        /// <summary>
        /// Gets an embedded resource stream of this assembly.
        /// </summary>
        /// <param name="resourceName">
        /// The resource name.
        /// </param>
        /// <returns>
        /// The resource stream.
        /// </returns>
        private static Stream GetResourceData(string resourceName)
        {
            // Returns null when no resource has exactly this name.
            return Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
        }

        /// <summary>
        /// Determines whether the federal schema updates may be applied to the manifest.
        /// </summary>
        /// <returns>
        /// True if the updates may be applied.
        /// </returns>
        private bool CanApplyNewFedSchemaUpdatesToManifest()
        {
            var root = this.submissionManifest.DocumentElement;
            // With no manifest loaded there is no root element, so the update is skipped.
            if (root == null)
            {
                return false;
            }

            var governmentCodes = root.GetElementsByTagName("GovernmentCode");
            // Only the first GovernmentCode element decides, and a first code of "CAST" turns the
            // update off. A manifest without any GovernmentCode element throws here instead of
            // returning false.
            return !governmentCodes[0].InnerText.Equals("CAST");
        }

        /// <summary>
        /// Applies the federal schema update transform to the manifest.
        /// </summary>
        private void DoFedTransform()
        {
            if (!this.CanApplyNewFedSchemaUpdatesToManifest())
            {
                return;
            }

            string xsltResourceName = Settings.Default.Fed2014SchemaUpdateTransformFileName;
            // SchemaDir is joined by plain concatenation, so it must start with a path separator,
            // as the default setting does. The directory must already exist for the write below to
            // succeed.
            string xsltPath = Path.GetDirectoryName(typeof(DefaultSubmissionPackage).Assembly.Location) + Settings.Default.SchemaDir;
            string xsltFileName = Path.Combine(xsltPath, xsltResourceName);
            // Any existing copy is deleted, so the stylesheet on disk is rewritten from the
            // assembly's embedded resources on every call.
            if (File.Exists(xsltFileName))
            {
                File.Delete(xsltFileName);
            }

            var resourceNames = Assembly.GetExecutingAssembly().GetManifestResourceNames();
            foreach (var resourceName in resourceNames.Where(name => (name == xsltResourceName || name.EndsWith("." + xsltResourceName)) && !File.Exists(Path.Combine(xsltPath, xsltResourceName))))
            {
                using (var stream = GetResourceData(resourceName))
                {
                    File.WriteAllBytes(Path.Combine(xsltPath, xsltResourceName), GetBytes(stream));
                }
            }

            this.DoTransform(xsltFileName);
        }

        /// <summary>
        /// Transforms the manifest with the given style sheet.
        /// </summary>
        /// <param name="pathToXslt">
        /// The style sheet path.
        /// </param>
        private void DoTransform(string pathToXslt)
        {
            // A null, empty or missing stylesheet path leaves the manifest untransformed and
            // raises no error.
            if (string.IsNullOrEmpty(pathToXslt))
            {
                return;
            }

            if (!File.Exists(pathToXslt))
            {
                return;
            }

            try
            {
                XmlTransformer.DoTransformXml(ref submissionManifest, pathToXslt, new XsltArgumentList(), new XsltSettings());
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Marks the manifest as a nonresident submission.
        /// </summary>
        /// <param name="canApplyHack">
        /// Whether to apply the change.
        /// </param>
        private void ApplyTwoResHack(bool canApplyHack)
        {
            // Off by default. Only the IEfile AddManifest overload that takes the flag can turn it
            // on.
            if (!canApplyHack)
            {
                return;
            }

            var root = this.submissionManifest.DocumentElement;
            if (root == null)
            {
                return;
            }

            var submissionTypes = root.GetElementsByTagName("SubmissionType");
            // Only the first SubmissionType element is overwritten. A manifest with none throws
            // here.
            submissionTypes[0].InnerText = "540NR";
        }

        /// <summary>
        /// Loads the manifest from a stream.
        /// </summary>
        /// <param name="stream">
        /// The stream.
        /// </param>
        private void LoadManifestFromStream(Stream stream)
        {
            stream.Position = 0;
            this.submissionManifest.Load(stream);
        }

        /// <summary>
        /// Saves the manifest to the package.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        private void SaveManifestToPackage(SubmissionPackagePaths path)
        {
            var ms = new MemoryStream();
            // Add runs inside the writer's using block because disposing the StreamWriter also
            // closes ms. The output is UTF-8 without a byte order mark.
            using (StreamWriter sw = new StreamWriter(ms, new System.Text.UTF8Encoding(false)))
            {
                this.submissionManifest.Save(sw);
                this.zipArchiveBuilder.Add(GetManifestPath(path), ms);
            }
        }

        /// <summary>
        /// The add manifest.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="manifest">
        /// The manifest stream.
        /// </param>
        /// <param name="styleSheetUri">
        /// The style sheet uri.
        /// </param>
        /// <param name="applyTWOCANonResHack">
        /// applying TWOCA nonresident hack 
        /// </param>
        private void AddManifest(SubmissionPackagePaths path, Stream manifest, string styleSheetUri, bool applyTWOCANonResHack = false)
        {
            // Order matters. The manifest is loaded first. The nonresident change and the efile
            // prefix go in before either transform, so both stylesheets see them. The federal
            // update runs before the caller's stylesheet. Saving comes last, so the package holds
            // the fully processed document.
            this.LoadManifestFromStream(manifest);
            this.ApplyTwoResHack(applyTWOCANonResHack);
            AddEfileNamespacePrefixToManifest(ref submissionManifest);
            this.DoFedTransform();
            this.DoTransform(styleSheetUri);
            this.SaveManifestToPackage(path);
        }

        #endregion
    }
}
