/*
 * Package item for a fee payment record; its data comes from an input adaptor, and its manifest
 * entry describes it only by its archive filename.
 */
using System.Runtime.InteropServices;
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[GuidAttribute("b3b4e33a-e403-40b4-ba98-128aa770e62f")]
	[ComVisible(true)]
	public class FeePaymentRecItem : PackageItem
	{

		protected override string FilenamePrefix { get { return "FeePaymentRec"; } }

		internal FeePaymentRecItem(IInAdaptor itemData)
			: base(itemData)
		{
		}

		internal override object ToReturnBundleItemManifest()
		{
			return new TransmissionManifestFeePaymentRecord()
			{
				ArchiveFilename = this.archiveFilename
			};
		}
	}
}
