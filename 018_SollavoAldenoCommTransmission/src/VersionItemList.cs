/*
 * Turns a list of version items into the manifest's version array, one entry per item in list
 * order, each built by that item's ToVersionDataManifest.
 */
using System.Collections.Generic;
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission
{
	/// <summary>
	/// Summary description for VersionItemList.
	/// </summary>
	internal class VersionItemList : List<VersionItem>
	{
		public TransmissionManifestReturnBundleEFileVersion[] ToVersionDataArray()
		{
			TransmissionManifestReturnBundleEFileVersion[] mArray = new TransmissionManifestReturnBundleEFileVersion[Count];
			for (int i = 0; i < Count; i++)
			{
				mArray[i] = this[i].ToVersionDataManifest();
			}
			return mArray;
		}
	}
}
