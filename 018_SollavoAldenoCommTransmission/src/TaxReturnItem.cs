using Sollavo.Aldeno.Constants;
using Sollavo.Aldeno.Core.DataModel;
using Sollavo.Aldeno.TransmissionUtils;
using System.Runtime.InteropServices;
using TransmissionManifestReturnBundleReturnExport = WebServiceComms.TransmissionManifestReturnBundleReturnExport;
using DataModelUtilities = Sollavo.Aldeno.Core.DataModel.DataModelUtilities;

namespace Sollavo.Aldeno.Comm.Transmission
{
    /// <summary>
    /// This class represents an item that is contained within the tax return
    /// </summary>
    [Guid("dee43130-ede1-462a-821e-ffe917bb488a")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class TaxReturnItem : PackageItem
    {
        /// <summary>
        /// Prefix used for the a tax return item
        /// </summary>
        protected override string FilenamePrefix
        {
            // Distinguishes tax return entries from other package items when archive file names
            // are generated.
            get { return "TaxReturn"; }
        }

        /// <summary>
        /// Original file name that created this tax return 
        /// </summary>
        public string ReturnExportFilename { get; set; }

        /// <summary>
        /// Internal constructor for TaxReturnItem
        /// </summary>
        /// <param name="itemData">Item data</param>
        internal TaxReturnItem(IInAdaptor itemData)
            : base(itemData)
        {
        }

        /// <summary>
        /// Builds the manifest entry for this return export. It pairs the name assigned inside the
        /// zip with the original export file name.
        /// </summary>
        internal override object ToReturnBundleItemManifest()
        {
            // archiveFilename is set during filename assignment, so this should run after
            // filenames are assigned or the entry will carry an unassigned name.
            return new TransmissionManifestReturnBundleReturnExport()
                       {
                           ArchiveFilename = archiveFilename
                           , Filename = ReturnExportFilename
                       };
        }
    }
}
