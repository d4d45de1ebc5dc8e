/*
 * Holds a package's items and converts between them and manifest entries. The generic parameter J
 * picks the PackageItem subclass to match or build, and T is the manifest type that subclass
 * produces or reads. Filenames come from a shared counter, items are written into an archive
 * builder, and on reading, reflection turns each manifest entry back into an item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Sollavo.Aldeno;
using Sollavo.Aldeno.TransmissionUtils;
using Sollavo.Aldeno.Core.DataModel;
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission
{
    internal class PackageItemList : List<PackageItem>
    {
        internal void AssignFilenames(ref int filenameCount)
        {
            foreach (PackageItem pi in this)
            {
                // The counter is passed by ref, so each item's SetFilename sees whatever value the
                // previous item left.
                pi.SetFilename(ref filenameCount);
            }
        }

        PackageItem GetFirst<J>()
            where J : PackageItem
        {
            foreach (PackageItem p in this)
            {
                if (p is J)
                {
                    return p;
                }
            }
            return null;
        }

        internal T GetFirstBundleItemManifest<T,J>()
            where J : PackageItem
        {
            PackageItem mi = GetFirst<J>();
            if (mi != null)
            {
                return (T)mi.ToReturnBundleItemManifest();
            }
            else
            {
                // If no item is a J, the result is null for a reference T and the default value
                // otherwise.
                return default(T);
            }
        }

        internal T[] GetAllBundleItemManifests<T,J>()
            where J : PackageItem
        {
            ArrayList mList = new ArrayList();
            foreach (PackageItem mi in this)
            {
                if (mi is J)
                {
                    mList.Add(mi.ToReturnBundleItemManifest());
                }
            }
            // ToArray(typeof(T)) throws InvalidCastException if any entry is not a T; with no
            // matching items it returns an empty array.
            return (T[])mList.ToArray(typeof(T));
        }

        internal void CreatePackageItemsFromManifest<T,J>(T[] bundleManifests, IArchiveExtractorWrapper archive)
        {
            if (bundleManifests != null)
            {
                for (int i = 0; i < bundleManifests.Length; i++)
                {
                    // J needs a constructor, public or not, that takes the manifest entry and an
                    // IArchiveExtractorWrapper, as AttachmentItem and BankAppItem have; otherwise
                    // CreateInstance throws MissingMethodException.
                    PackageItem p = (PackageItem)Activator.CreateInstance(typeof(J), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { bundleManifests[i], archive }, null);
                    this.Add(p);
                }
            }
        }

        internal void BuildArchive(IArchiveBuilderWrapper archive)
        {
            foreach (PackageItem puDet in this)
            {
                if (puDet != null)
                {
                    puDet.AddFileToArchive(archive);
                }
            }
        }
    }
}
