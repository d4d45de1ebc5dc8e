/*
 * Holds a transmission's return bundles and passes each step to every bundle in list order:
 * filename assignment with a shared counter, conversion to manifest entries, writing into an
 * archive, and rebuilding from manifest entries read out of an archive.
 */
using System.Collections.Generic;
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission
{
	/// <summary>
	/// Summary description for ReturnBundleList.
	/// </summary>
	public class ReturnBundleList : List<ReturnBundle>
	{
		internal void AssignFilenames(ref int filenameCount)
		{
			foreach (ReturnBundle pi in this)
			{
				pi.AssignFileNames(ref filenameCount);
			}
		}

		internal TransmissionManifestReturnBundle[] ToReturnBundleArray()
		{
			// One manifest per bundle, with the array index matching the list index.
			TransmissionManifestReturnBundle[] mArray = new TransmissionManifestReturnBundle[Count];
			for (int i = 0; i < Count; i++)
			{
				mArray[i] = this[i].ToBundleManifest();
			}
			return mArray;
		}

		internal void AddFilesToArchive(IArchiveBuilderWrapper archive)
		{
			foreach (ReturnBundle pi in this)
			{
				pi.BuildArchive(archive);
			}
		}

		internal void CreateBundlesFromManifest(TransmissionManifestReturnBundle[] bundleManifests, IArchiveExtractorWrapper archive)
		{
			// A null manifest array adds nothing.
			if (bundleManifests != null)
			{
				foreach (TransmissionManifestReturnBundle tmrb in bundleManifests)
				{
					this.Add(new ReturnBundle().SetDataManifest(tmrb, archive));
				}
			}
		}
	}
}
