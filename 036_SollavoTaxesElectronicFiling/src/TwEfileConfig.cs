/*
 * Answers per-agency e-file configuration questions from XML files on disk.
 * GetEfileTemplateFileName builds the path of a state agency's template file. The other public
 * methods take a configuration file path, load it into a fresh XmlDocument on each call, and check
 * or list nodes under an EfileConfiguration element. Nothing is cached, so asking several
 * questions of one file reads and parses it once per call, and an edit to the file shows up on the
 * next call.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.ElectronicFiling
{
    [ComVisible(false)]
	[Guid("8E8C98A6-30E4-42E0-8005-2BF9AC8B72C5")]
    public class TwEfileConfig
    {
        private const string TelrolixBaseDirName = @"\TELROLIX";
        private const string TwoDigitYear = "13";
        private const string XmlTemplateDirName = @"\XMLTemplate\";
        /// <summary>
        /// Joins to \TELROLIX13\XMLTemplate\, a root-relative path, so Path.GetFullPath later
        /// places it on the root of the current drive.
        /// </summary>
        private const string TwdXmlTemplateDir = TelrolixBaseDirName + TwoDigitYear + XmlTemplateDirName;
        private const string EfileConfigNodeName = @"//EfileConfiguration";
        private const string EnableEfilePrefixNodeName = @"EnableEfilePrefix";
        private const string EfileTemplateFileNameBase = "efile";
        private const string EfileTemplateFileTypeExt = ".xml";
        private const string StateSchemaVersionNodeName = "/SuppressStateSchemaVersion";
        /// <summary>
        /// Resolves to //EfileConfiguration/SuppressStateSchemaVersion, which matches that element
        /// under an EfileConfiguration anywhere in the document.
        /// </summary>
        private const string SuppressStateSchemaVersionNodeName = @"//EfileConfiguration" + StateSchemaVersionNodeName;
        private const string SuppressNodeSetNodeName = "/SuppressNodeSet";
        private const string SuppressNodeSetNode = "//EfileConfiguration" + SuppressNodeSetNodeName;
        /// <summary>
        /// Resolves to //EfileConfiguration/SuppressNodeSet/SuppressManifestNodes;
        /// SuppressEfileNodesNode below differs only in its last step.
        /// </summary>
        private const string SuppressManifestNodesNode = SuppressNodeSetNode + "/SuppressManifestNodes";
        private const string SuppressEfileNodesNode = SuppressNodeSetNode + "/SuppressEfileNodes";
        /// <summary>
        /// Returns an empty string when the agency or package type is missing, and for any agency
        /// that PackageTypeUtils counts as federal, so only state agencies get a path. It never
        /// checks that the file exists.
        /// </summary>
        public string GetEfileTemplateFileName(string agencyId, string shortPackageType)
        {
            if (String.IsNullOrEmpty(agencyId) || String.IsNullOrEmpty(shortPackageType))
            {
                return String.Empty;
            }

            var packageTypeUtils = new PackageTypeUtils();
            if (packageTypeUtils.IsFederalAgency(agencyId))
            {
                return String.Empty;
            }

            var path = String.Empty;
            if (!String.IsNullOrEmpty(shortPackageType))
            {
                var packageChar = packageTypeUtils.PackageCharFromPackageShortString(shortPackageType);
                var packageEnum = packageTypeUtils.PackageTypeFromPackageShortString(shortPackageType);
                // Individual returns leave out the package character, so agency CA gives
                // CAefile.xml. Other package types insert the character from PackageTypeUtils
                // between the agency and efile.xml.
                var fileName = packageEnum == EfilePackageType.individual
                               ? agencyId + EfileTemplateFileNameBase + EfileTemplateFileTypeExt
                               : agencyId + packageChar + EfileTemplateFileNameBase + EfileTemplateFileTypeExt;
                // Example: CAefile.xml becomes \TELROLIX13\XMLTemplate\CAefile.xml on the current
                // drive's root.
                path = Path.GetFullPath(TwdXmlTemplateDir + fileName);
            }
            return path;
        }

        // this is here for the legacy calls this was setting since this version is more 
        // than a little confusing.
        public bool SupportsEfilePrefix(string efileConfigFilePath)
        {
            // An empty path counts as supporting the prefix. A path to a file that does not exist
            // counts as not supporting it, because GetSupportsEfilePrefix returns false in that
            // case.
            return String.IsNullOrEmpty(efileConfigFilePath) || GetSupportsEfilePrefix(efileConfigFilePath);
        }

        public bool SuppressStateSchemaVersion(string efileConfigFilePath)
        {
            // An empty string also raises ArgumentNullException here, as in the other path-taking
            // methods. A path to a missing file fails when FileStream opens it.
            if (String.IsNullOrEmpty(efileConfigFilePath))
            {
                throw new ArgumentNullException("efileConfigFilePath");
            }

            var xmlDocument = new XmlDocument();
            using (var configFileStream = new FileStream(efileConfigFilePath, FileMode.Open, FileAccess.Read))
            {
                xmlDocument.Load(configFileStream);
                var stateSchemaVersionNode = xmlDocument.SelectSingleNode(SuppressStateSchemaVersionNodeName);
                // Only the element's presence matters; its content and attributes are ignored.
                return null != stateSchemaVersionNode;
            }
        }

        public bool ShouldSuppressManifestNodes(string efileConfigFilePath)
        {
            if (String.IsNullOrEmpty(efileConfigFilePath))
            {
                throw new ArgumentNullException("efileConfigFilePath");
            }

            var shouldSuppressManifestNodes = false;
            var xmlDocument = new XmlDocument();
            using (var configFileStream = new FileStream(efileConfigFilePath, FileMode.Open, FileAccess.Read))
            {
                xmlDocument.Load(configFileStream);
                var suppressManifestNode = xmlDocument.SelectSingleNode(SuppressManifestNodesNode);
                // HasChildNodes counts any child node, so an element that holds only text or an
                // XML comment still returns true, while an empty element returns false.
                shouldSuppressManifestNodes = (suppressManifestNode != null && suppressManifestNode.HasChildNodes);
            }
            return shouldSuppressManifestNodes;
        }

        public bool ShouldSuppressEfileNodes(string efileConfigFilePath)
        {
            if (String.IsNullOrEmpty(efileConfigFilePath))
            {
                throw new ArgumentNullException("efileConfigFilePath");
            }

            var shouldSuppressEfileNodes = false;
            var xmlDocument = new XmlDocument();
            using (var configFileStream = new FileStream(efileConfigFilePath, FileMode.Open, FileAccess.Read))
            {
                xmlDocument.Load(configFileStream);
                var suppressEfileNode = xmlDocument.SelectSingleNode(SuppressEfileNodesNode);
                shouldSuppressEfileNodes = (suppressEfileNode != null && suppressEfileNode.HasChildNodes);
            }
            return shouldSuppressEfileNodes;
        }

        public string[] GetManifestNodesToSuppress(string efileConfigFilePath)
        {
            if (String.IsNullOrEmpty(efileConfigFilePath))
            {
                throw new ArgumentNullException("efileConfigFilePath");
            }

            // Stays zero-length when the element is absent or empty, so callers always get an
            // array, never null.
            var nodeNames = new String[0];
            var xmlDocument = new XmlDocument();
            using (var configFileStream = new FileStream(efileConfigFilePath, FileMode.Open, FileAccess.Read))
            {
                xmlDocument.Load(configFileStream);
                var  suppressManifestNode = xmlDocument.SelectSingleNode(SuppressManifestNodesNode);
                if (suppressManifestNode != null && suppressManifestNode.HasChildNodes)
                {
                    var counter = 0;
                    nodeNames = new string[suppressManifestNode.ChildNodes.Count];
                    foreach (var node in suppressManifestNode.ChildNodes.Cast<XmlNode>())
                    {
                        // Child names are stored in document order, and a text or comment child
                        // yields #text or #comment. Example:
                        // <SuppressManifestNodes><A/><B/></SuppressManifestNodes> gives [A, B].
                        nodeNames[counter] = node.Name;
                        counter++;
                    }
                }
            }
            return nodeNames;
        }

        /// <summary>
        /// Works the same way as GetManifestNodesToSuppress, but reads the SuppressEfileNodes
        /// element instead.
        /// </summary>
        public string[] GetEfileNodesToSuppress(string efileConfigFilePath)
        {
            if (String.IsNullOrEmpty(efileConfigFilePath))
            {
                throw new ArgumentNullException("efileConfigFilePath");
            }

            var nodeNames = new String[0];
            var xmlDocument = new XmlDocument();
            using (var configFileStream = new FileStream(efileConfigFilePath, FileMode.Open, FileAccess.Read))
            {
                xmlDocument.Load(configFileStream);
                var suppressEfileNode = xmlDocument.SelectSingleNode(SuppressEfileNodesNode);
                if (suppressEfileNode != null && suppressEfileNode.HasChildNodes)
                {
                    var counter = 0;
                    nodeNames = new string[suppressEfileNode.ChildNodes.Count];
                    foreach (var node in suppressEfileNode.ChildNodes.Cast<XmlNode>())
                    {
                        nodeNames[counter] = node.Name;
                        counter++;
                    }
                }
            }
            return nodeNames;
        }

        private bool GetSupportsEfilePrefix(string efileTemplateFilePath)
        {
            if (String.IsNullOrEmpty(efileTemplateFilePath))
            {
                throw new ArgumentNullException("efileTemplateFilePath");
            }

            // A missing file yields false rather than an exception, unlike the other file readers
            // in this class.
            if (!File.Exists(efileTemplateFilePath))
            {
                return false;
            }

            var xmlDocument = new XmlDocument();
            using (var efileTemplateFileStream = new FileStream(efileTemplateFilePath, FileMode.Open, FileAccess.Read))
            {
                xmlDocument.Load(efileTemplateFileStream);
                var efileConfigurationNodes = xmlDocument.SelectNodes(EfileConfigNodeName);
                if ((efileConfigurationNodes != null) && (efileConfigurationNodes.Count >= 1))
                {
                    // Looks only at direct children of each EfileConfiguration element, and the
                    // name test is an ordinal, case-sensitive match, so enableEfilePrefix would
                    // not count. The element's value is never read, so
                    // <EnableEfilePrefix>false</EnableEfilePrefix> still enables the prefix.
                    var enableEfilePrefixNodes = from XmlNode configNode in efileConfigurationNodes
                                                    where configNode.HasChildNodes
                                                    from XmlNode node in configNode.ChildNodes
                                                    where String.Equals(node.Name, EnableEfilePrefixNodeName)
                                                    select node;

                    if (enableEfilePrefixNodes.Any())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
