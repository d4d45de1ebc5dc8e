/*
 * Treats the files under a root directory that match a mask as items, keyed by their path relative
 * to the root. Every access queries the file system again, and nothing is kept between calls.
 * Lookups build a FileInfo by combining the key with the root. ChangeKey copies the file and then
 * deletes the original, while Clear deletes every matching file on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Sollavo.Core.Collections
{
    public class FileInfoProvider : IItemProvider<string, FileInfo>
    {
        private readonly DirectoryInfo _root;
        private readonly string _fileMask;
        private readonly SearchOption _searchOption;

        public FileInfoProvider(DirectoryInfo root, string fileMask = "*.*", SearchOption searchOption = SearchOption.TopDirectoryOnly)
        {
            _root = root;
            _fileMask = fileMask;
            _searchOption = searchOption;
        }

        public int Count
        {
            // Each read of Count runs a full GetFiles search, so under AllDirectories it walks the
            // whole tree.
            get { return Items.Count(); }
        }

        public IEnumerable<FileInfo> Items
        {
            get { return _root.GetFiles(_fileMask, _searchOption); }
        }

        public IEnumerable<FileInfo> SortedItems
        {
            // Sorting is by file name only. OrderBy is stable, so under AllDirectories, files with
            // the same name in different folders keep the order GetFiles gave them.
            get { return Items.OrderBy(fi => fi.Name); }
        }

        public IEnumerable<KeyValuePair<string, FileInfo>> SortedItemsWithKey
        {
            // Keys here are paths relative to the root, matching how lookups combine the key with the root;
            // under AllDirectories these keys also find files in subfolders.
            get { return SortedItems.Select(fi => KeyValuePair.Create(fi.FullName.Substring(_root.FullName.Length).TrimStart(Path.DirectorySeparatorChar), fi)); }
        }

        public void Clear()
        {
            EnumerableEx.ForEach(Items, fi => fi.Delete());
        }

        public FileInfo GetItem(string key)
        {
            var fi = GetFileInfo(key);
            // A missing file yields null here, whereas GetOrCreateItem returns the FileInfo either
            // way.
            if (fi.Exists) { return fi; }
            return null;
        }

        public FileInfo GetOrCreateItem(string key, out bool created)
        {
            var fi = GetFileInfo(key);
            // Nothing is written to disk. created only reports that the file does not exist yet,
            // and producing it is left to the caller.
            created = !fi.Exists;
            return fi;
        }

        public bool ChangeKey(string oldKey, string newKey)
        {
            var oldFile = GetFileInfo(oldKey);
            if (!oldFile.Exists) { return false; }

            // A file already at newKey is overwritten. If the copy throws, the old file stays in
            // place because the delete is never reached.
            oldFile.CopyTo(GetFileInfo(newKey).FullName, overwrite:true);
            oldFile.Delete();
            return true;
        }

        public bool Delete(string key)
        {
            var delFile = GetFileInfo(key);
            if (!delFile.Exists) { return false; }

            delFile.Delete();
            return true;
        }

        private FileInfo GetFileInfo(string key)
        {
            // Path.Combine returns the key itself when the key is a rooted path, so such a key
            // points at that path rather than one under the root.
            return new FileInfo(Path.Combine(_root.FullName, key));
        }
    }
}
