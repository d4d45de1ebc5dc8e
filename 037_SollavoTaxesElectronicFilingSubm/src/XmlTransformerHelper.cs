using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenteDor.Taxes;
using Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core.Properties;

namespace Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core
{
    /// <summary>
    /// Provide methods and functionality to support XML transformation helper methods.
    /// </summary>
    public class XmlTransformerHelper : IXmlTransformerHelper
    {
        /// <summary>
        /// Directory used both for the file list and for building the expected file names; the two
        /// must agree or the existence checks fail.
        /// </summary>
        private string transformsDir;
        // default location of transform files
        public XmlTransformerHelper()
            : this(Path.GetDirectoryName(typeof(XmlTransformerHelper).Assembly.Location) + Settings.Default.SchemaDir)
        {
        }

        /// <summary>
        /// Changing these suffixes later does not rescan; call RebuildTransformFileList so the
        /// cached lists match the new pattern.
        /// </summary>
        private string submissionManifestTransformFileNameExt = ".Submission.Manifest.xslt";
        private string submissionEfileTransformFileNameExt = ".Submission.Efile.xslt";

        /// <summary>
        /// Overload method that accepts a full path to the transform directory
        /// </summary>
        public XmlTransformerHelper(string transformsDir)
        {
            if (string.IsNullOrEmpty(transformsDir))
            {
                throw new ArgumentNullException("transformsDir", "path to transform file directory cannot be empty");
            }

            this.transformsDir = transformsDir;
            ManifestTransformationFilesList = new List<string>();
            EfileTransformationFilesList = new List<string>();

            // Create a list of all the transform files in the transform dir
            LoadTransformationFiles(transformsDir);
        }

        /// <summary>
        /// Gets or sets the naming convention used for the manifest transformation files.
        /// </summary>
        public string ManifestTransformFilenamePattern
        {
            get { return submissionManifestTransformFileNameExt; }
            set { submissionManifestTransformFileNameExt = value; }
        }

        /// <summary>
        /// Gets or sets the naming convention used for the efile transformation files.
        /// </summary>
        public string EfileTransformFilenamePattern
        {
            get { return submissionEfileTransformFileNameExt; }
            set { submissionEfileTransformFileNameExt = value; }
        }

        /// <summary>
        /// Gets a list of manifest transformation file names
        /// </summary>
        public List<string> ManifestTransformationFilesList { get; private set; }

        /// <summary>
        /// Gets a list of efile transformation file names
        /// </summary>
        public List<string> EfileTransformationFilesList { get; private set; }

        /// <summary>
        /// Clears the transform file list and repopulates it from the directory.
        /// </summary>
        public void RebuildTransformFileList(string transformsDir)
        {
            // Updates the directory first so later file-name lookups use the same directory the
            // lists are built from.
            this.transformsDir = transformsDir;
            ManifestTransformationFilesList.Clear();
            EfileTransformationFilesList.Clear();
            LoadTransformationFiles(transformsDir);
        }

        /// <summary>
        /// Returns the file name of the xslt based on the package attributes.
        /// </summary>
        public string GetManifestTransformFileName(string agencyId, string longPackageName, string agencyReturnKind)
        {
            var packageClassType = GetPackageClassType(longPackageName);
            // Example: "CA", classification C, kind "state" gives
            // "CA.C.state.Submission.Manifest.xslt" inside transformsDir.
            var fileName = agencyId + "." + packageClassType + "." + agencyReturnKind + submissionManifestTransformFileNameExt;

            return Path.Combine(transformsDir, fileName);
        }

        /// <summary>
        /// Determine if the transform file for the manifest exists in the configured
        /// direction.
        /// </summary>
        public bool DoesManifestTransformExist(string agencyId, string longPackageName, string agencyReturnKind)
        {
            var exists = false;
            var targetFileName = GetManifestTransformFileName(agencyId, longPackageName, agencyReturnKind);

            // Compares full paths, so the names only match when transformsDir is written the same
            // way as the Directory.GetFiles results.
            if (ManifestTransformationFilesList != null && ManifestTransformationFilesList.Count >= 1)
            {
                exists =
                    ManifestTransformationFilesList.Any(
                        transformFile => transformFile.Equals(targetFileName, StringComparison.CurrentCultureIgnoreCase));
            }

            return exists;
        }

        /// <summary>
        /// Returns the file name of the xslt based on the package attributes.
        /// </summary>
        public string GetEfileTransformFileName(string agencyId, string longPackageName, string agencyReturnKind)
        {
            var packageClassType = GetPackageClassType(longPackageName);
            var fileName = agencyId + "." + packageClassType + "." + agencyReturnKind + submissionEfileTransformFileNameExt;

            return Path.Combine(transformsDir, fileName);
        }

        /// <summary>
        /// Determine if the transform file for the efile exists in the configured
        /// direction.
        /// </summary>
        public bool DoesEfileTransformExist(string agencyId, string longPackageName, string agencyReturnKind)
        {
            var exists = false;
            var targetFileName = GetEfileTransformFileName(agencyId, longPackageName, agencyReturnKind);

            if (EfileTransformationFilesList != null && EfileTransformationFilesList.Count >= 1)
            {
                exists =
                    EfileTransformationFilesList.Any(
                        transformFile =>
                            transformFile.Equals(targetFileName, StringComparison.CurrentCultureIgnoreCase));
            }

            return exists;
        }

        /// <summary>
        /// Traverses through a given directory and creates a list
        /// of file names that could be used for XML transformations.
        /// The search route accepts a filename pattern.
        /// </summary>
        private void LoadTransformationFiles(string transformsDir)
        {
            if (!Directory.Exists(transformsDir))
            {
                // A missing directory leaves both lists empty and causes no error, so every
                // existence check returns false.
                return;
            }

            // Searching with a suffix that has an extension longer than three characters matches
            // only files that end in exactly that suffix.
            foreach (var file in Directory.GetFiles(transformsDir, "*" + submissionManifestTransformFileNameExt))
            {
                ManifestTransformationFilesList.Add(file);
            }

            foreach (var file in Directory.GetFiles(transformsDir, "*" + submissionEfileTransformFileNameExt))
            {
                EfileTransformationFilesList.Add(file);
            }
        }

        /// <summary>
        /// Parses the package attributes and returns the PackageClassification Type
        /// </summary>
        private static PackageClassification GetPackageClassType(string longPackageName)
        {
            var package = Package.Parse(longPackageName, Package.NameLookupBy.Name);

            // Only the classification is used, so packages with different names but the same
            // classification share a transform file.
            return package.Classification;
        }
    }
}
