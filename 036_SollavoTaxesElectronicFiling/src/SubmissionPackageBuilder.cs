/*
 * Assembles an e-file submission zip: each Add method turns an efile, a federal copy or
 * attachments into entries of the shared IZipArchiveBuilder and raises submissionPackageItemCount
 * once per entry, and ToByteArray or BuildSubmissionPackage then emits the archive. XML payloads
 * are loaded with no resolver, have their declaration rewritten to version 1.0 UTF-8, may lose
 * nodes listed in the agency's template config, and are saved as UTF-8 without a byte order mark.
 * AddEfileToSubmissionPackage writes the manifest and then the efile, and stores the efile in a
 * field that AddFederalEfileCopy later reads to decide whether the "efile" prefix is stripped, so
 * the federal copy must be added after it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using Sollavo.Taxes.ElectronicFiling.Proxy;
using FenteDor.Taxes;
using System.Xml;
using Sollavo.Taxes.ElectronicFiling.ZipArchiver;
using Sollavo.Utilities;

namespace Sollavo.Taxes.ElectronicFiling
{
    /// <summary>
    /// <see cref="ISubmissionPackageBuilder"/> for information of members.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("0389379E-BEC0-3519-8A0A-FA1F5439727A")]
    [Obsolete("Use PackagerPluginCore instead")]
    public class SubmissionPackageBuilder : ISubmissionPackageBuilder
    {
        /// <summary>
        /// Equal to int.MaxValue; ToByteArray refuses to emit an archive whose reported byte count
        /// is larger.
        /// </summary>
        private const long maxSubmissionPackageSizeByteCount = 2147483647L;
        
        /// <summary>
        /// The max allowed attachment size
        /// </summary>
        private const long maxAllowedAttachmentSize = 62914559L;

        /// <summary>
        /// The TWD xml template dir
        /// </summary>
        private const string TwdXmlTemplateDir = "XMLTemplate\\";

        /// <summary>
        /// Receives every entry: all Add methods write into it and ToByteArray reads it back, so
        /// one builder instance accumulates one package.
        /// </summary>
        private IZipArchiveBuilder zipArchiveBuilder;
        /// <summary>
        /// Incremented once per zip entry added, the manifest included; exposed through
        /// PackageItemCount and not reset after construction.
        /// </summary>
        private int submissionPackageItemCount;

        private List<string> supportedEfilePrefixAgencies;
        /// <summary>
        /// Reassigned by ShouldRemoveEfilePrefix to the list found in efilePrefixAgencyMap for the
        /// efile's agency.
        /// </summary>
        private List<EfilePackageType> efilePkgType;
        /// <summary>
        /// An agency with an entry here skips the template lookup in ShouldRemoveEfilePrefix; a
        /// package type in that agency's list keeps the efile prefix.
        /// </summary>
        private Dictionary<string, List<EfilePackageType>> efilePrefixAgencyMap;

        /// <summary>
        /// Set by AddEfileToSubmissionPackage and read by AddFederalEfileCopy; it stays null until
        /// an efile has been added.
        /// </summary>
        private IEfile efile;

        /// <summary>
        /// see corresponding interface member.
        /// </summary>
        public SubmissionPackageBuilder()
            : this(new ZipArchiveBuilder())
        {
        }

        /// <summary>
        /// Takes the archive builder that receives every entry, so callers can supply their own
        /// IZipArchiveBuilder; null is rejected here rather than failing on the first Add.
        /// </summary>
        public SubmissionPackageBuilder(IZipArchiveBuilder zipArchiveBuilder)
        {
            if (zipArchiveBuilder == null)
            {
                throw new ArgumentNullException("zipArchiveBuilder");
            }

            this.zipArchiveBuilder = zipArchiveBuilder;
            this.submissionPackageItemCount = 0;

            this.supportedEfilePrefixAgencies = new List<string>();
            this.efilePkgType = new List<EfilePackageType>();
            this.efilePrefixAgencyMap = new Dictionary<string, List<EfilePackageType>>();
        }

        /// <summary>
        /// Gets the package item count.
        /// </summary>
        /// <value>
        /// The package item count.
        /// </value>
        public int PackageItemCount
        {
            get
            {
                return submissionPackageItemCount;
            }
        }

        /// <summary>
        /// Gets or sets the name of the submission package file.
        /// </summary>
        /// <value>
        /// The name of the submission package file.
        /// </value>
        public string SubmissionPackageFileName { get; set; }

        /// <summary>
        /// Gets or sets the binary attachment file names for the submission package
        /// </summary>
        /// <value>
        /// The name of the binary attachment.
        /// </value>
        public List<string> BinaryAttachmentFileNames { get; set; }

        /// <summary>
        /// Accepts only the xml path and a non-null efile, remembers the efile for a later
        /// AddFederalEfileCopy, and writes two entries: manifest/manifest.xml first, then
        /// xml/&lt;SubmissionId&gt;.xml.
        /// </summary>
        [Obsolete("Use AddEfile in PackagerPluginCore")]
        public void AddEfileToSubmissionPackage(SubmissionPackagePaths submissionPath, IEfile efile)
        {
            if (submissionPath != SubmissionPackagePaths.xml)
            {
                throw new ArgumentOutOfRangeException("submissionPath");
            }

            if (efile == null)
            {
                throw new ArgumentNullException("efile");
            }

            this.efile = efile;

            // Always true once the guard above has passed, so every call adds the manifest, and
            // adds it before the efile entry.
            if (submissionPath == SubmissionPackagePaths.xml)
            {
                AddManifest(efile);
            }

            AddEfile(submissionPath, efile);
        }

        /// <summary>
        /// Adds the federal return as irs/xml/submission.xml, using the efile stored by
        /// AddEfileToSubmissionPackage to choose whether to strip the efile prefix, so that call
        /// must come first; an empty array throws, and a null one fails when its Length is read.
        /// </summary>
        [Obsolete("Use AddEfile in PackagerPluginCore")]
        public void AddFederalEfileCopy(byte[] federalEfile)
        {
            if (federalEfile.Length <= 0)
            {
                throw new ArgumentOutOfRangeException("federalEfile", "ByteCount error");
            }

            using (MemoryStream memoryStream = new MemoryStream(federalEfile))
            {
                XmlDocument xmlDocument = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the document are not
                // fetched during the load.
                xmlDocument.XmlResolver = null;
                memoryStream.Position = 0; //ensure stream pointer is at bof.
                xmlDocument.Load(memoryStream);
                CheckAndReplaceXmlDeclaration(xmlDocument);
                // Federal agencies keep the prefix; state efiles lose it unless the agency map or
                // their template config reports prefix support.
                if (ShouldRemoveEfilePrefix(efile))
                {
                    RemoveEfilePrefix(xmlDocument);
                }

                byte[] submissionByteStream = XmlDocToUtf8EncodedByteStream(xmlDocument);
                zipArchiveBuilder.Add(string.Concat("irs/", SubmissionPackagePaths.xml, "/submission.xml"), submissionByteStream);
                submissionPackageItemCount++;
            }
        }

        /// <summary>
        /// Unpacks a zip held in memory and adds each entry under attachment/&lt;name&gt;, or
        /// irs/attachment/&lt;name&gt; when isIrsAttachment is set; the source path is only checked
        /// for null or empty. An archive with no entries adds nothing.
        /// </summary>
        [Obsolete("Use AddAttachment in PackagerPluginCore")]
        public void AddBinaryAttachmentZipContainerToPackage(
            string attachmentContainerSourcePath,
            byte[] attachmentContainerBytes, bool isIrsAttachment = false)
        {
            if (string.IsNullOrEmpty(attachmentContainerSourcePath))
            {
                throw new ArgumentNullException("attachmentContainerSourcePath",
                    "source zip file path cannot be null or empty!");
            }

            if (attachmentContainerBytes.Length <= 0)
            {
                throw new ArgumentOutOfRangeException("attachmentContainerBytes",
                    "Zip file cannot be empty!");
            }

            using (MemoryStream memoryStream = new MemoryStream(attachmentContainerBytes))
            {
                ZipArchiveExtractor zipArchiveExtractor =
                    new ZipArchiveExtractor(memoryStream);
                List<string> lstArchiveEntries =
                    zipArchiveExtractor.ArchiveEntryFileNames;

                if (lstArchiveEntries.Count >= 1)
                {
                    byte[] attachmentFileBytes;
                    string attachmentItemPath;
                    foreach (string attachment in lstArchiveEntries)
                    {
                        attachmentFileBytes = zipArchiveExtractor.GetFileBytes(attachment);
                        // An entry "doc1.pdf" becomes "irs/attachment/doc1.pdf" or
                        // "attachment/doc1.pdf"; the enum member's name supplies the folder text.
                        attachmentItemPath = isIrsAttachment ?
                            String.Format(@"irs/{0}/{1}", SubmissionPackagePaths.attachment, attachment) :
                            String.Format(@"{0}/{1}", SubmissionPackagePaths.attachment, attachment);

                        zipArchiveBuilder.Add(attachmentItemPath, attachmentFileBytes);
                        submissionPackageItemCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Stores one attachment as irs/attachment/&lt;attachmentFileName&gt; exactly as given,
        /// without unpacking it; an empty or null name or an empty array throws.
        /// </summary>
        [Obsolete("Use AddFederalAttachment in PackagerPluginCore")]
        public void AddFederalEfileCopyAttachments(string attachmentFileName,
            byte[] attachmentData)
        {   
            if (String.IsNullOrEmpty(attachmentFileName))
            {
                throw new ArgumentNullException("attachmentFileName", "filename cannot be null");
            }

            if (attachmentData.Length <= 0)
            {
                throw new ArgumentOutOfRangeException("attachments", "ByteCount error");
            }

            zipArchiveBuilder.Add(String.Format(@"{0}/{1}/{2}", "irs", SubmissionPackagePaths.attachment, attachmentFileName),attachmentData);
            submissionPackageItemCount++;
        }

        /// <summary>
        /// Works like AddBinaryAttachmentZipContainerToPackage without the irs option: every entry
        /// of the in-memory zip goes to attachment/&lt;name&gt;, and aArchiveFileName is only
        /// validated.
        /// </summary>
        [Obsolete("Use AddAttachment in PackagerPluginCore")]
        public void AddBinaryAttachmentArchive(string aArchiveFileName,
            byte[] attachmentBytes)
        {
            if (string.IsNullOrEmpty(aArchiveFileName))
            {
                throw new ArgumentNullException("aArchiveFileName", "filename cannot be null");
            }

            if (attachmentBytes.Length <= 0)
            {
                throw new ArgumentOutOfRangeException("attachmentBytes", "attachmentBytes bytecount error");
            }

            using (MemoryStream memoryStream = new MemoryStream(attachmentBytes))
            {
                ZipArchiveExtractor zipArchiveExtractor = new ZipArchiveExtractor(memoryStream);
                List<string> lstArchivedFiles = zipArchiveExtractor.ArchiveEntryFileNames;
                byte[] attachmentFileBytes;

                foreach (string attachment in lstArchivedFiles)
                {
                    attachmentFileBytes = zipArchiveExtractor.GetFileBytes(attachment);
                    zipArchiveBuilder.Add(string.Concat(SubmissionPackagePaths.attachment, "/", attachment),
                        attachmentFileBytes);
                    submissionPackageItemCount++;
                }
            }
        }

        /// <summary>
        /// Adds each attachment of the collection at attachment/&lt;DocumentName&gt; as a stream.
        /// Attachments within maxAllowedAttachmentSize go in as they are met; the first larger one
        /// ends the loop and leads to an ArgumentOutOfRangeException, so earlier attachments stay
        /// in the archive and later ones are not added.
        /// </summary>
        [Obsolete("Use AddAttachment in PackagerPluginCore")]
        public void AddBinaryAttachmentsToSubmissionPackage(
            SubmissionPackagePaths submissionPath,
            IBinaryAttachmentCollection binaryAttachmentCollection)
        {
            if (submissionPath != SubmissionPackagePaths.attachment)
            {
                throw new ArgumentOutOfRangeException("submissionItemPath should either be Attachment or IrsAttachment");
            }

            if (binaryAttachmentCollection == null)
            {
                throw new ArgumentNullException("binaryAttachmentCollection");
            }

            if (binaryAttachmentCollection.Count >= 1)
            {
                List<string> filesLargerThanMaxAllowed = new List<string>();
                foreach (IBinaryAttachment attachment in binaryAttachmentCollection)
                {
                    using (var attachmentFileStream = new MemoryStream(attachment.Data))
                    {
                        // 62914559 bytes passes and 62914560 does not; attachment.Data must be
                        // non-null for the MemoryStream.
                        if (attachmentFileStream.Length <= maxAllowedAttachmentSize)
                        {
                            zipArchiveBuilder.Add(
                                string.Format("{0}/{1}", submissionPath, attachment.DocumentName),
                                attachmentFileStream);
                            submissionPackageItemCount++;
                        }
                        else
                        {
                            filesLargerThanMaxAllowed.Add(attachment.DocumentName);
                            break;
                        }
                    }
                }

                // Because of the break the list holds at most one name, so the throw reports that
                // single file.
                if (filesLargerThanMaxAllowed.Count >= 1)
                {
                    foreach (string file in filesLargerThanMaxAllowed)
                    {
                        throw new ArgumentOutOfRangeException("attachment {0} " + file +
                                                              " was not added to the submission package due to size considerations");
                    }
                }
            }
        }

        /// <summary>
        /// Writes the ToByteArray result to the two arguments concatenated with no separator added,
        /// so the folder must end with one: "C:\out\" and "pkg.zip" give "C:\out\pkg.zip".
        /// </summary>
        [Obsolete("Use Build or Build(filename) in PackagerPluginCore")]
        public void BuildSubmissionPackage(
            string targetSubmissionPackagePath,
            string targetSubmissionPackageFileName)
        {
            if (string.IsNullOrEmpty(targetSubmissionPackagePath))
            {
                throw new ArgumentNullException("targetSubmissionPackagePath");
            }
            if (string.IsNullOrEmpty(targetSubmissionPackageFileName))
            {
                throw new ArgumentNullException("targetSubmissionPackageFileName");
            }

            File.WriteAllBytes(
                targetSubmissionPackagePath + targetSubmissionPackageFileName,
                ToByteArray());
        }

        /// <summary>
        /// Checks the builder's reported size against maxSubmissionPackageSizeByteCount before
        /// asking it for the bytes, so an oversize package throws instead of being returned.
        /// </summary>
        [Obsolete]
        public byte[] ToByteArray()
        {
            if (zipArchiveBuilder.ByteCount() > maxSubmissionPackageSizeByteCount)
            {
                throw new Exception("submission package byte size exceeded");
            }

            return zipArchiveBuilder.ToBytes();
        }

        /// <summary>
        /// Forwards the template config path to TwEfileConfig.SupportsEfilePrefix and returns its
        /// answer unchanged.
        /// </summary>
        [Obsolete]
        public Boolean SupportsEfileNamespacePrefix(string efileTemplateConfigFilePath)
        {
            TwEfileConfig twefileConfig = new TwEfileConfig();
            return twefileConfig.SupportsEfilePrefix(efileTemplateConfigFilePath);
        }

        /// <summary>
        /// Serializes through a StreamWriter with UTF8Encoding(false), so the bytes carry no byte
        /// order mark; the array is taken while the writer is still open.
        /// </summary>
        private static byte[] XmlDocToUtf8EncodedByteStream(XmlDocument xmlDocument)
        {
            MemoryStream memoryStream = new MemoryStream();
            using (StreamWriter streamWriter = new StreamWriter(memoryStream,
                new System.Text.UTF8Encoding(false)))
            {
                xmlDocument.Save(streamWriter);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Rewrites the attributes of an existing XML declaration to version="1.0" encoding="UTF-8"
        /// by editing InnerXml and assigning it back, so the caller's document is changed in place;
        /// the save into the local stream is not returned.
        /// </summary>
        private static void CheckAndReplaceXmlDeclaration(XmlDocument xmlDocument)
        {
            MemoryStream memoryStream = new MemoryStream();
            using (StreamWriter streamWriter = new StreamWriter(memoryStream, new System.Text.UTF8Encoding(false)))
            {
                XmlDeclaration xmlDeclaration = xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null);
                // Only a document that has a declaration gets it rewritten; one without is left
                // as it is.
                if (!xmlDocument.InnerXml.StartsWith(xmlDeclaration.InnerText) && xmlDocument.FirstChild is XmlDeclaration)
                {
                    int indexXmlDeclarationStart = xmlDocument.InnerXml.IndexOf("<?xml");
                    int indexXmlDeclarationEnd = xmlDocument.InnerXml.IndexOf("?>");
                    // 6 is the length of "<?xml ", so the span starts after it and stops before
                    // "?>": <?xml version="1.0" encoding="utf-16"?> has its whole attribute text
                    // replaced, giving <?xml version="1.0" encoding="UTF-8"?>.
                    int lengthXmlDeclaration = indexXmlDeclarationEnd - indexXmlDeclarationStart - 6;
                    int startPositionXmlDeclaration = indexXmlDeclarationStart + 6;
                    string newXml = xmlDocument.InnerXml;
                    newXml = newXml.Remove(startPositionXmlDeclaration,
                        lengthXmlDeclaration);
                    newXml = newXml.Insert(startPositionXmlDeclaration, xmlDeclaration.InnerText);
                    xmlDocument.InnerXml = newXml;
                    xmlDocument.Save(streamWriter);
                }
            }
        }

        /// <summary>
        /// Walks the node tree depth-first, clearing any prefix equal to "efile" (ignoring case) on
        /// each node and its descendants; attributes are not in ChildNodes, so their prefixes are
        /// left as they are.
        /// </summary>
        private static void RemoveEfileNsPrefix(XmlNodeList nodeList)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                if (nodeList.Item(i).Prefix.Equals("efile", StringComparison.CurrentCultureIgnoreCase))
                {
                    nodeList.Item(i).Prefix = "";
                }

                if (nodeList.Item(i).HasChildNodes == true)
                {
                    RemoveEfileNsPrefix(nodeList.Item(i).ChildNodes);
                }
            }
        }

        /// <summary>
        /// Strips prefixes only when the root element itself is prefixed "efile"; a document whose
        /// root has another prefix, or none, is left unchanged.
        /// </summary>
        private static void RemoveEfilePrefix(XmlDocument xmlDocument)
        {
            if (xmlDocument.DocumentElement != null &&
                xmlDocument.DocumentElement.Prefix.Equals("efile", StringComparison.CurrentCultureIgnoreCase))
            {
                RemoveEfileNsPrefix(xmlDocument.ChildNodes);
            }
        }

        /// <summary>
        /// Builds the manifest through SubmissionManifestBuilder, declares the efile namespace on
        /// its root, drops nodes the agency template config lists, and adds it as
        /// manifest/manifest.xml.
        /// </summary>
        private void AddManifest(IEfile efile)
        {
            if (efile == null)
            {
                throw new ArgumentNullException("efile", "efile cannot be null!");
            }

            string agencyId = efile.AgencyId;
            //hack
            if (agencyId == "CA" && efile.Package != "individual")
            {
                // A CA efile whose Package is anything but "individual" gets the manifest agency
                // id "CABUS"; the efile's own AgencyId is unchanged and still drives the template
                // lookup below.
                agencyId = String.Format(@"{0}{1}", efile.AgencyId, "BUS");
            }
            // hack: strip the form prefix from the NY city submission type
            if (efile.AgencyId.Equals("NY", StringComparison.OrdinalIgnoreCase)
                && efile.ReturnKind.Equals("NYCITY", StringComparison.OrdinalIgnoreCase))
            {
                // Only for NY with ReturnKind NYCITY, and efile must be a TwEfile here: a
                // submission type such as "Form202" becomes "202" on the efile object itself, so
                // the change persists after this call.
                if ((efile as TwEfile).StateSubmissionType.StartsWith("FORM", StringComparison.OrdinalIgnoreCase))
                {
                    (efile as TwEfile).StateSubmissionType =
                        (efile as TwEfile).StateSubmissionType.Replace("Form", String.Empty);
                }
            }

            using (Stream stream = new SubmissionManifestBuilder().BuildSubmissionManifest(agencyId, efile))
            {
                // Rewinding lets the load read the whole manifest even if the builder left the
                // stream positioned at its end.
                stream.Position = 0;
                XmlDocument manifest = new XmlDocument();
                manifest.XmlResolver = null;
                manifest.Load(stream);

                //add efile prefix
                XmlAttribute xmlns = manifest.CreateAttribute("xmlns:efile");
                xmlns.Value = "http://www.irs.gov/efile";
                // Declaring xmlns:efile on the root binds the efile prefix throughout the
                // manifest.
                manifest.DocumentElement.SetAttributeNode(xmlns);

                TwEfileConfig twEfileConfig = new TwEfileConfig();
                string efileTemplateConfigFilePath =
                    twEfileConfig.GetEfileTemplateFileName(efile.AgencyId,
                        efile.Package);
                // Without a template config file, no manifest nodes are removed.
                if (File.Exists(efileTemplateConfigFilePath))
                {
                    if (twEfileConfig.ShouldSuppressManifestNodes(
                        efileTemplateConfigFilePath))
                    {
                        string[] manifestNodesToRemove =
                            twEfileConfig.GetManifestNodesToSuppress(
                                efileTemplateConfigFilePath);
                        SubmissionManifestBuilder.RemoveElementsFromManifest(manifest,
                            manifestNodesToRemove);
                    }
                }

                // The manifest goes to the archive builder as a stream, not a byte array, and is
                // added inside the writer's using block.
                MemoryStream manifestMemoryStream = new MemoryStream();
                using (StreamWriter manifestStreamWriter =
                    new StreamWriter(manifestMemoryStream,
                        new System.Text.UTF8Encoding(false)))
                {
                    manifest.Save(manifestStreamWriter);
                    zipArchiveBuilder.Add(
                        string.Concat(SubmissionPackagePaths.manifest, "/manifest.xml"),
                        manifestMemoryStream);

                    submissionPackageItemCount++;
                }
            }
        }

        /// <summary>
        /// Loads efile.Data, normalizes its declaration, removes efile nodes the agency template
        /// lists, and adds it at &lt;path&gt;/&lt;SubmissionId&gt;.xml; with path xml and
        /// SubmissionId "A1" the entry is xml/A1.xml.
        /// </summary>
        private void AddEfile(SubmissionPackagePaths path,
            IEfile efile)
        {
            using (MemoryStream memoryStream = new MemoryStream(efile.Data))
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                memoryStream.Position = 0; //ensure stream pointer is at bof.
                xmlDocument.Load(memoryStream);
                CheckAndReplaceXmlDeclaration(xmlDocument);

                TwEfileConfig twefileConfig = new TwEfileConfig();
                String efileTemplateConfigFilePath = twefileConfig.GetEfileTemplateFileName(efile.AgencyId,
                    efile.Package);
                // Node removal reuses the manifest helper on the efile document; without a
                // template file the efile is kept whole.
                if (File.Exists(efileTemplateConfigFilePath))
                {
                    if (twefileConfig.ShouldSuppressEfileNodes(efileTemplateConfigFilePath))
                    {
                        string[] efileNodesToRemove = twefileConfig.GetEfileNodesToSuppress(
                            efileTemplateConfigFilePath);
                        SubmissionManifestBuilder.RemoveElementsFromManifest(xmlDocument,
                            efileNodesToRemove);
                    }
                }

                byte[] submissionByteStream = XmlDocToUtf8EncodedByteStream(xmlDocument);

                String efilePath = string.Format(@"{0}/{1}{2}", path,
                        efile.SubmissionId, ".xml");

                zipArchiveBuilder.Add(efilePath, submissionByteStream);

                submissionPackageItemCount++;
            }
        }

        /// <summary>
        /// Returns false for federal agencies. Otherwise an agency present in efilePrefixAgencyMap
        /// keeps the prefix when its list holds the package type parsed case-insensitively from
        /// efile.Package; any other agency needs a parsed Package and a template config that
        /// reports prefix support, or the prefix is removed.
        /// </summary>
        private bool ShouldRemoveEfilePrefix(IEfile efile)
        {
            bool shouldRemoveEfilePrefix = true;

            // Parsed before the federal check, so it runs for every efile; a null result only
            // matters on the template path below.
            Package efilePackage = Package.Parse(efile.Package, Package.NameLookupBy.Name);
            PackageTypeUtils pkgUtils = new PackageTypeUtils();
            if (pkgUtils.IsFederalAgency(efile.AgencyId))
            {
                return false;
            }

            if (efilePrefixAgencyMap.ContainsKey(efile.AgencyId))
            {
                efilePkgType = efilePrefixAgencyMap[efile.AgencyId];
                // Enum.Parse throws when efile.Package names no EfilePackageType member.
                if (efilePkgType.Contains((EfilePackageType)Enum.Parse(typeof(EfilePackageType), efile.Package, true)))
                {
                    shouldRemoveEfilePrefix = false;
                }
            }
            else
            {
                if (efilePackage == null)
                {
                    return true;
                }

                // For agency "NY" and a package whose CharName is "I" this gives
                // XMLTemplate\NYIefile.xml under the current working directory, so the result
                // depends on the process's current directory.
                String twdTemplateFileName = efile.AgencyId + efilePackage.CharName + "efile.xml";
                String fullPath =
                    Path.GetFullPath(Path.Combine(Directory.GetCurrentDirectory(), TwdXmlTemplateDir + twdTemplateFileName));
                if (!File.Exists(fullPath))
                {
                    // if the template file isn't found, remove the efile prefix; support can't be verified
                    shouldRemoveEfilePrefix = true;
                }

                TwEfileConfig twEfileConfig = new TwEfileConfig();
                // SupportsEfilePrefix is called even when the file was not found, and its answer
                // decides the result in both cases.
                if (twEfileConfig.SupportsEfilePrefix(fullPath))
                {
                    shouldRemoveEfilePrefix = false;
                }
            }

            return shouldRemoveEfilePrefix;
        }
    }
}
