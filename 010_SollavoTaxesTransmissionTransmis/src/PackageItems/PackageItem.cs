using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;
using Sollavo.Taxes.Transmission.TransmissionPackage.Archive;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
    /// <summary>
    /// Encapsulates a single file to be included in a Bundle, or the return of the WebService call.
    /// </summary>
    [Guid("6ab56fad-cd01-4690-bc29-624ed02a0496")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public abstract class PackageItem
    {
        /// <summary>
        /// Holds the filename stored in the archive.
        /// </summary>
        protected string archiveFilename;

        /// <summary>
        /// Holds the actual file data in a byte array.
        /// </summary>
        protected byte[] itemData;

        #region IPackageItem Members

        /// <summary>
        /// Creates the Object which represents this package item for serialization with the WebServiceComms library. 
        /// </summary>
        /// <returns>An instance of and object from the webservices project.</returns>
        internal abstract object ToReturnBundleItemManifest();

        /// <summary>
        /// Sets the name of the file to be stored in the archive.
        /// </summary>
        /// <param name="count">Index of the file. This will be appended to the end of the filename, and then incremented for the next call.</param>
        /// <returns>The filename that was set.</returns>
        internal virtual string SetFilename(ref int count)
        {
            // With a count of 3, this gives "BundleItem3.bin", or "BankAppFix3.bin" in that
            // subclass.
            archiveFilename = FilenamePrefix + count + FilenameExtension;
            // The shared counter is incremented so the next item in the same archive gets a
            // different name.
            count++;
            return archiveFilename;
        }

        #endregion IPackageItem Members

        /// <summary>
        /// Gets the prefix of the archive filename for the item.
        /// </summary>
        /// <value>The filename prefix.</value>
        protected virtual string FilenamePrefix
        {
            // Subclasses override this so that each item kind can be told apart inside the
            // archive.
            get { return "BundleItem"; }
        }

        /// <summary>
        /// Gets the archive file extension.
        /// </summary>
        /// <value>The filename extension.</value>
        protected virtual string FilenameExtension
        {
            get { return ".bin"; }
        }

        /// <summary>
        /// Gets the name of the file as it will appear in the zip archive.
        /// </summary>
        public string ArchiveFilename
        {
            get { return archiveFilename; }
            // The setter is internal, so COM clients can read the name but cannot set it.
            internal set { archiveFilename = value; }
        }

        /// <summary>
        /// Gets or sets the actual file data to be included.
        /// </summary>
        public byte[] ItemData
        {
            get { return itemData; }
            // The array is stored as passed, with no copy made.
            set { itemData = value; }
        }

        /// <summary>
        /// Creates the PackageItem from an arbitrary byte stream.
        /// </summary>
        /// <param name="itemData">The adaptor to convert into a package item.</param>
        internal PackageItem(IInAdaptor itemData)
        {
            // The adaptor is read once, when the item is built, and the bytes are kept in memory.
            this.itemData = itemData.ReadFromAdaptor();
        }

        /// <summary>
        /// Parameterless contructor required for inheritance.
        /// </summary>
        internal PackageItem()
        {

        }

        /// <summary>
        /// Adds the file to the archive.
        /// </summary>
        /// <param name="archive">The archive.</param>
        internal virtual void AddFileToArchive(IArchiveBuilderWrapper archive)
        {
            // SetFilename must run first; otherwise ArchiveFilename is still null when the file is
            // added.
            archive.Add(ArchiveFilename, ItemData);
        }

        /// <summary>
        /// The type used for the Manifest items
        /// </summary>
        public static Type ManifestType = typeof(Object);
    }
}
