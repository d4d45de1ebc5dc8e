/*
 * Wraps J-file bytes as a return bundle item; the bytes travel in the archive, and ReturnBundle's
 * manifest takes the entry of the first JFileItem it holds.
 */
using System.Runtime.InteropServices;
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission
{
	/// <summary>
	/// A JFileItem represents a Package Item that contains a jfile.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual),Guid("c888d0ae-cc61-4415-8b1c-428f8974b025")]
	public class JFileItem : PackageItem
	{
		protected override string FilenamePrefix
		{
			get { return "JFile"; }
		}

		internal JFileItem(IInAdaptor itemData) : base(itemData)
		{}

		/// <summary>
		/// On load, ReturnBundle.CreateBundleItems reads the bytes back from this archive filename
		/// and sets it on the new item.
		/// </summary>
		internal override object ToReturnBundleItemManifest()
		{
			return new TransmissionManifestReturnBundleJFile()
				{
					ArchiveFilename = this.archiveFilename
				};
		}
	}
}
