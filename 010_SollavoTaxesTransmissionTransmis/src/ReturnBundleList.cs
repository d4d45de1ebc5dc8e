/*
 * Holds a transmission's return bundles and passes each package step on to every bundle in list
 * order: numbering files, building the manifest array, adding files to an archive, and rebuilding
 * bundles from a received manifest.
 */
using System.Collections.Generic;
using System.Linq;
using Sollavo.Taxes.Transmission.TransmissionPackage.Archive;
using Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems;

namespace Sollavo.Taxes.Transmission.TransmissionPackage
{
    public class ReturnBundleList : List<PackageItems.ReturnBundle>
    {
		// Add Filenames
		internal void AssignFilenames(ref int filenameCount)
		{
			foreach (PackageItems.ReturnBundle bundle in this)
			{
				// The counter is shared by ref, so numbering continues from one bundle to the next
				// instead of restarting for each bundle.
				bundle.AssignFileNames(ref filenameCount);
			}
		}

		// Manifest <-> ReturnBundle
		internal WebServiceComms.TransmissionManifestReturnBundle[] ToReturnBundleArray()
		{
			WebServiceComms.TransmissionManifestReturnBundle[] result =
				new WebServiceComms.TransmissionManifestReturnBundle[Count];

			for (int i = 0; i < Count; i++)
			{
				result[i] = this[i].ToBundleManifest();
			}
			return result;
		}

		//  Archive
		internal void AddFilesToArchive(IArchiveBuilderWrapper archive)
		{
			foreach (PackageItems.ReturnBundle bundle in this)
			{
				bundle.BuildArchive(archive);
			}
		}

		// Create everything from the Manifest
		internal void CreateBundlesFromManifest(WebServiceComms.TransmissionManifestReturnBundle[] bundleManifests,
												IArchiveExtractorWrapper archive)
		{
			// A null manifest array adds nothing. Otherwise each entry becomes a new ReturnBundle,
			// filled by SetDataManifest from the entry and the archive; SetDataManifest returns
			// the bundle, which is then added.
			if (bundleManifests != null)
			{
				foreach (WebServiceComms.TransmissionManifestReturnBundle bundleManifest in bundleManifests)
				{
					Add(new PackageItems.ReturnBundle().SetDataManifest(bundleManifest, archive));
				}
			}
		}
	}
}
