/*
 * Converts a list of VersionItem objects into the manifest's version array, one entry per item in
 * list order; an empty list gives an empty array.
 */
using System.Collections.Generic;
using WebServiceComms;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
	class VersionItemList : List<VersionItem>
	{
		public TransmissionManifestReturnBundleEFileVersion[] ToVersionDataArray()
		{
			TransmissionManifestReturnBundleEFileVersion[] result =
				new TransmissionManifestReturnBundleEFileVersion[Count];

			for (int i = 0; i < Count; i++)
			{
				result[i] = this[i].ToVersionDataManifest();
			}
			return result;
		}
	}
}
