using System.Runtime.InteropServices;
using TransmissionManifestReturnBundleEFileVersion = WebServiceComms.TransmissionManifestReturnBundleEFileVersion;

namespace Sollavo.Aldeno.Comm.Transmission
{
    /// <summary>
    /// Version item for a return bundle
    /// </summary>
    [Guid("607ff88d-6011-42c3-994d-e444edf4af51")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class VersionItem
    {
        /// <summary>
        /// Internal: Name of the item. (Does not need to match item's 
        /// Filename field).  Used by ALDENO to link items to form data during data 
        /// store restore.
        /// </summary>
        private string name;

        /// <summary>
        /// The file name of the version.  This field is optional.
        /// </summary>
        private string filename;

        /// <summary>
        /// The file version type
        /// </summary>
        private VersionType versionType;

        /// <summary>
        /// The version of the item
        /// </summary>
        private string version;

        /// <summary>
        /// Flag indicating whether or not the file has unprotected memory
        /// </summary>
        private bool unprotected;

        /// <summary>
        /// This can be null, and the manifest conversion checks for that.
        /// </summary>
        private PackageType packageType;

        private string schemaVersion;

        /// <summary>
        /// Internal: Name of the item. (Does not need to match item's 
        /// Filename field).  Used by ALDENO to link items to form data during data 
        /// store restore.
        /// </summary>
        public string Name
        {
            get { return name; }
        }
        /// <summary>
        /// The file name of the version.  This field is optional.
        /// </summary>
        public string Filename
        {
            get { return filename; }
        }

        /// <summary>
        /// Internal: The file version type
        /// </summary>
        public VersionType VersionType
        {
            get { return versionType; }
        }

        /// <summary>
        /// Internal: The version of the item
        /// </summary>
        public string Version
        {
            get { return version; }
        }

        /// <summary>
        /// Flag indicating whether or not the file has unprotected memory
        /// </summary>
        public bool Unprotected
        {
            get { return unprotected; }
        }

        public PackageType PackageType
        {
            get { return packageType; }
        }

        public string SchemaVersion
        {
            get { return schemaVersion; }
        }

        /// <summary>
        /// Internal constructor for version item.
        /// </summary>
        internal VersionItem(string name, string filename, VersionType versionType, string version, bool unprotected, PackageType packageType, string schemaVersion)
        {
            this.name = name;
            this.filename = filename;
            this.versionType = versionType;
            this.version = version;
            this.unprotected = unprotected;
            this.packageType = packageType;
            this.schemaVersion = schemaVersion;
        }

        /// <summary>
        /// Builds the manifest entry for this version. Every field comes from values set in the
        /// constructor.
        /// </summary>
        internal TransmissionManifestReturnBundleEFileVersion ToVersionDataManifest()
        {
            TransmissionManifestReturnBundleEFileVersion manifest = new TransmissionManifestReturnBundleEFileVersion();
            manifest.FileName = this.Filename;
            manifest.Name = this.Name;
            // VersionType is dereferenced here without a null check, so a null version type
            // throws.
            manifest.Type = this.VersionType.AldenoType;
            // The Specified flags make the serializer always write Unprotected, even when it holds
            // its default value, and PackageType whenever one is given.
            manifest.UnprotectedSpecified = true;
            manifest.Unprotected = this.Unprotected;
            manifest.Version = this.Version;
            // This flag is set only when packageType is given, so a missing package type is not
            // written.
            manifest.PackageTypeSpecified = packageType != null;

            if (packageType != null)
            {
                manifest.PackageType = this.packageType.AldenoType;
            }

            manifest.SchemaVersion = this.schemaVersion;

            return manifest;
        }
    }
}
