/*
 * Base type for every file carried in a transmission package, holding its bytes and its name
 * inside the archive. Items built for sending read their bytes from an input adaptor at
 * construction; items rebuilt from a manifest use the parameterless constructor and set the fields
 * themselves. SetFilename gives each item a numbered name, AddFileToArchive stores the bytes under
 * that name, and subclasses describe themselves through ToReturnBundleItemManifest.
 */
using System;
using System.Runtime.InteropServices;
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [Guid("6ab56fad-cd01-4690-bc29-624ed02a0496")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public abstract class PackageItem
    {
        public static Type ManifestType = typeof(object);

        protected string archiveFilename;
        protected byte[] itemData;

        internal abstract object ToReturnBundleItemManifest();

        /// <summary>
        /// Builds prefix, counter and extension, then advances the shared counter. For example, a
        /// MailItem with count 3 gets "Mail3.bin" and leaves count at 4. Passing one counter
        /// through all items keeps the names distinct.
        /// </summary>
        internal virtual string SetFilename(ref int count)
        {
            this.archiveFilename = this.FilenamePrefix + count.ToString() + this.FilenameExtension;
            count++;
            return archiveFilename;
        }

        protected virtual string FilenamePrefix { get { return "BundleItem"; } }
        protected virtual string FilenameExtension { get { return ".bin"; } }


        public string ArchiveFilename
        {
            get { return this.archiveFilename; }
            internal set { this.archiveFilename = value; }
        }

        public byte[] ItemData
        {
            get { return this.itemData; }
            set { this.itemData = value; }
        }

        /// <summary>
        /// Reads the adaptor's bytes at once, so later changes to the source do not reach the item.
        /// </summary>
        internal PackageItem(IInAdaptor itemData)
        {
            this.itemData = itemData.ReadFromAdaptor();
        }

        internal PackageItem()
        {
        }

        /// <summary>
        /// ArchiveFilename must already be set, by SetFilename or from a manifest, before this is
        /// called.
        /// </summary>
        internal virtual void AddFileToArchive(IArchiveBuilderWrapper archive)
        {
            archive.Add(this.ArchiveFilename, this.ItemData);
        }
    }
}
