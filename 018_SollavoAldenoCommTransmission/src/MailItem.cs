/*
 * Holds one mail file in a transmission package together with the list of destination EFINs it is
 * sent to. The list can be given at construction or grown with AddDestEFIN, and it is checked only
 * when ToReturnBundleItemManifest builds the manifest. It is rebuilt from a manifest's ToEFIN
 * array and the archive bytes when a package is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [Guid("2756ED36-228A-4895-9995-5999B6671EFF")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class MailItem : PackageItem
    {
        /// <summary>
        /// Throws if the list is empty or if any entry fails int.TryParse. For example, "123456"
        /// passes, while "12A456", or a value too large for an int, throws with that value in the
        /// message. TrueForAll stops at the first entry that throws.
        /// </summary>
        private void VerifyEFINs(List<string> destEFINs)
        {
            if (destEFINs.Count == 0)
                throw new Exception("MailItem must contain at least one EFIN to send mail to (ToEFIN property)");
            destEFINs.TrueForAll(val => { int dummy; if (int.TryParse(val, out dummy)) return true; throw new Exception("Non numeric EFIN found in send to list: " + val); });
        }

        /// <summary>
        /// Returns the live list, so callers can change it directly as well as through AddDestEFIN;
        /// entries are not checked when they are added.
        /// </summary>
        public IList<string> DestEFINs { get { return _destEFINs; } }

        public void AddDestEFIN(string eFIN)
        {
            _destEFINs.Add(eFIN);
        }
        protected override string FilenamePrefix { get { return "Mail"; } }

        private List<string> _destEFINs = new List<string>();

        /// <summary>
        /// A null array leaves the list empty, which VerifyEFINs rejects later when the manifest is
        /// built.
        /// </summary>
        internal MailItem(string[] destEFINs, IInAdaptor itemData)
            : base(itemData)
        {
            if (destEFINs != null)
                this._destEFINs.AddRange(destEFINs);
        }

        internal MailItem(TransmissionManifestMail manifest, IArchiveExtractorWrapper archive)
        {
            this._destEFINs.AddRange(manifest.ToEFIN);
            this.archiveFilename = manifest.ArchiveFilename;
            this.itemData = archive.GetFileBytes(archiveFilename);
        }

        internal override object ToReturnBundleItemManifest()
        {
            TransmissionManifestMail manifest = new TransmissionManifestMail();
            // Checks before copying, so an empty or non-numeric destination list throws instead of
            // producing a manifest.
            this.VerifyEFINs(_destEFINs);
            manifest.ToEFIN = _destEFINs.ToArray();
            manifest.ArchiveFilename = archiveFilename;

            return manifest;
        }
    }
}
