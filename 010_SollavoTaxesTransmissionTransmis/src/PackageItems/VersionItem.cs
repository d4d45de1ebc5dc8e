using System;
using System.Runtime.InteropServices;

using PackageItemsTypes = Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
    /// <summary>
    /// Immutable description of one file's version, turned into manifest entries for either a
    /// return bundle or a miscellaneous file.
    /// </summary>
    [Guid("607ff88d-6011-42c3-994d-e444edf4af51")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class VersionItem
    {
        /// <summary>Gets the name.</summary>
        /// <value>The name.</value>
        public string Name { get { return name; } }
        private string name;

        /// <summary>Gets the filename.</summary>
        /// <value>The filename.</value>
        public string Filename { get { return filename; } }
        private string filename;

        /// <summary>Gets the type of the version.</summary>
        /// <value>The type of the version.</value>
        public Types.VersionType VersionType { get { return versionType; } }
        private Types.VersionType versionType;

        /// <summary>Gets the version.</summary>
        /// <value>The version.</value>
        public string Version { get { return version; } }
        private string version;

        /// <summary>Gets a value indicating whether this <see cref="VersionItem"/> is unprotected.</summary>
        /// <value><c>true</c> if unprotected; otherwise, <c>false</c>.</value>
        public bool Unprotected { get { return unprotected; } }
        private bool unprotected;

        /// <summary>Gets the type of the package.</summary>
        /// <value>The type of the package.</value>
        public Types.PackageType PackageType { get { return packageType; } }
        private Types.PackageType packageType;

        /// <summary>Gets the version of the schema.</summary>
        /// <value>The version of the schema.</value>
        public string SchemaVersion { get { return schemaVersion; } }
        private string schemaVersion;

        /// <summary>
        /// Internal constructor, so only this assembly can create instances; values are fixed after
        /// construction.
        /// </summary>
        internal VersionItem(string name, string filename, Types.VersionType versionType, string version, bool unprotected, Types.PackageType packageType, string schemaVersion)
        {
            this.name = name;
            this.filename = filename;
            this.versionType = versionType;
            this.version = version;
            this.unprotected = unprotected;
            this.packageType = packageType;
            this.schemaVersion = schemaVersion;
        }

        /// <summary>Converts to versiondatamanifest.</summary>
        /// <returns></returns>
        internal WebServiceComms.TransmissionManifestReturnBundleEFileVersion ToVersionDataManifest()
        {
            // The Specified flags tell the serializer to write Unprotected, and PackageType when
            // one is given; without them those values are left out even when set.
            WebServiceComms.TransmissionManifestReturnBundleEFileVersion version =
                        new WebServiceComms.TransmissionManifestReturnBundleEFileVersion()
                        {
                            FileName = Filename,
                            Name = this.Name,
                            Type = this.VersionType.AldenoType,
                            UnprotectedSpecified = true,
                            Unprotected = this.Unprotected,
                            Version = this.Version,
                            PackageTypeSpecified = this.packageType != null,
                            SchemaVersion = schemaVersion
                        };

            if (this.packageType != null)
                version.PackageType = this.packageType.AldenoType;

            return version;
        }

        /// <summary>Converts to MISC file versiondatamanifest.</summary>
        /// <returns></returns>
        internal WebServiceComms.TransmissionManifestMiscellaneousFileVersion ToMiscFileVersionDataManifest()
        {
            // Same mapping as the return-bundle version, but targets the miscellaneous-file
            // manifest type; keep both in step when fields change.
            WebServiceComms.TransmissionManifestMiscellaneousFileVersion version =
                new WebServiceComms.TransmissionManifestMiscellaneousFileVersion()
                {
                    FileName = Filename,
                    Name = this.Name,
                    Type = this.VersionType.AldenoType,
                    UnprotectedSpecified = true,
                    Unprotected = this.Unprotected,
                    Version = this.Version,
                    PackageTypeSpecified = this.packageType != null,
                    SchemaVersion = schemaVersion
                };

            if (this.packageType != null)
                version.PackageType = this.packageType.AldenoType;

            return version;
        }
    }
}
