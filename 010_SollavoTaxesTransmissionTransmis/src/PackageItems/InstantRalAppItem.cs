/*
 * Wraps caller-supplied data as a package item with the "InstantRAL" filename prefix; its manifest
 * form is an empty string, not a manifest object.
 */
using System.Runtime.InteropServices;
using Sollavo.Taxes.DataModel;
using Sollavo.Taxes.Transmission.TransmissionPackage.Archive;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;
using Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
    [Guid("e9173c7c-bd71-4430-aec0-3a88a5e7b7b8")]
    public class InstantRalAppItem : PackageItem
    {
        protected override string FilenamePrefix
        {
            get { return "InstantRAL"; }
        }

        /// <summary>
        /// Only code in this assembly can create one; the data is handed straight to the base
        /// PackageItem.
        /// </summary>
        internal InstantRalAppItem(IInAdaptor itemData)
            : base(itemData)
        {
        }

        internal override object ToReturnBundleItemManifest()
        {
          return "";
        }
    }
}
