/*
 * Holds a package's items and runs each package step across all of them: numbering files, adding
 * files to an archive, turning items into manifest entries, and rebuilding items from manifest
 * entries. The generic methods pair a manifest type T with an item class J. Every J filter is an
 * is test, so subclasses of J match too.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Sollavo.Taxes.Transmission.TransmissionPackage.Archive;
using Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems;
using WebServiceComms;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
	class PackageItemList : List<PackageItem>
	{
		// Add Filenames
		internal void AssignFilenames(ref int filenameCount)
		{
			foreach (PackageItem packageItem in this)
			{
				// filenameCount is passed by ref, so whatever each SetFilename leaves in it
				// carries on to the next item and back to the caller.
				packageItem.SetFilename(ref filenameCount);
			}
		}

		// Archive
		private PackageItem GetFirst<J>()
			where J : PackageItem
		{
			foreach (PackageItem packageItem in this)
			{
				if (packageItem is J)
				{
					return packageItem;
				}
			}
			return null;
		}

		internal T GetFirstBundleItemManifest<T, J>()
			where J : PackageItem
		{
			PackageItem packageItem = GetFirst<J>();
			// When no item is a J, this returns default(T), which is null for a class T.
			if (packageItem == null)
				return default(T);
			return (T)packageItem.ToReturnBundleItemManifest();
		}

		internal T[] GetAllBundleItemManifests<T, J>()
			where J : PackageItem
		{
			ArrayList result = new ArrayList();
			foreach (PackageItem item in this)
			{
				if (item is J)
				{
					result.Add(item.ToReturnBundleItemManifest());
				}
			}
			// ToArray(typeof(T)) builds a typed T[]; with no matching items the array is empty,
			// not null.
			return (T[])result.ToArray(typeof(T));
		}

		// Manifest <-> Item
		internal void CreatePackageItemsFromManifest<T, J>(T[] bundleManifests,
															IArchiveExtractorWrapper archive)
		{
			if (bundleManifests != null)
			{
				foreach (T bundleManifest in bundleManifests)
				{
					// NonPublic is needed because the (manifest, archive) constructors are
					// internal; for example, J = BankAppItem with a
					// TransmissionManifestReturnBundleEFileBankApp entry binds to BankAppItem's
					// internal manifest constructor.
					PackageItem packageItem =
						(PackageItem)Activator.CreateInstance(typeof(J),
																System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
																System.Reflection.BindingFlags.NonPublic, null,
																new object[] { bundleManifest, archive }, null);
					Add(packageItem);
				}
			}
		}

		//  Archive
		internal void BuildArchive(IArchiveBuilderWrapper archive)
		{
			foreach (PackageItem bundle in this)
			{
				if (bundle != null)
				{
					bundle.AddFileToArchive(archive);
				}
			}
		}
	}
}
