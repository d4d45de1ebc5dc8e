/*
 * Represents a fee payment record whose content comes from an input adaptor; it supplies
 * FeePaymentRec as its FilenamePrefix, and its manifest form is a
 * TransmissionManifestFeePaymentRecord that carries only the archive filename.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;
using WebServiceComms;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("b3b4e33a-e403-40b4-ba98-128aa770e62f")]
	public class FeePaymentRecItem : PackageItem
	{
		protected override string FilenamePrefix { get { return "FeePaymentRec"; } }

		internal FeePaymentRecItem(IInAdaptor itemData)
			: base(itemData)
		{
		}

		internal override object ToReturnBundleItemManifest()
		{
			return new TransmissionManifestFeePaymentRecord() { ArchiveFilename = archiveFilename };
		}

	}
}
