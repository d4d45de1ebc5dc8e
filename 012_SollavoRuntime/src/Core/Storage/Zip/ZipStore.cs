/*
 * Maps the container store operations onto the entries of one zip file. A store with an empty
 * prefix is the archive's root, and GetFolder hands out stores over the same file whose prefix
 * adds "name/". Reads go through Read, which opens the file read-only. Every change goes through
 * Update, which first asks the write callback, then makes the parent directory and opens the
 * archive for update. Folders exist only as entry names that start with the prefix, so listing,
 * moving and deleting all work by matching prefixes of entry names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Sollavo.Core.Storage.Zip
{
    /// <summary>
    /// A container's store as a zip archive, or as a folder inside one (entries under a prefix
    /// ending in '/'). Each call opens the archive and closes it again, so every change is on disk
    /// when the call returns. The archive is made on the first write.
    /// </summary>
    public class ZipStore : IContainerStore
    {
        private readonly string _file;
        /// <summary>
        /// Empty for the archive root; otherwise a path inside the archive ending in '/', such as
        /// "a/b/" for GetFolder("b") on a store whose prefix is "a/".
        /// </summary>
        private readonly string _prefix;
        /// <summary>
        /// Given the archive path before every write; a false result refuses the write, and null
        /// lets every write through.
        /// </summary>
        private readonly Func<string, bool> _onWriteFunc;

        public ZipStore(string file, string prefix, Func<string, bool> onWriteFunc)
        {
            _file = file;
            _prefix = prefix ?? string.Empty;
            _onWriteFunc = onWriteFunc;
        }

        public string Path
        {
            // '!' separates the archive file from the inner folder, as in "x.zip!a/b/".
            get { return _prefix.Length == 0 ? _file : _file + "!" + _prefix; }
        }

        public bool Exists
        {
            // A folder store exists only while some entry name starts with its prefix; the file
            // check comes first so OpenRead is never called on a missing archive.
            get { return File.Exists(_file) && (_prefix.Length == 0 || Read(a => a.Entries.Any(e => e.FullName.StartsWith(_prefix)))); }
        }

        public IEnumerable<string> FileNames
        {
            get { return Names().Where(n => !n.EndsWith("/")).ToList(); }
        }

        public IEnumerable<string> FolderNames
        {
            get { return Names().Where(n => n.EndsWith("/")).Select(n => n.TrimEnd('/')).ToList(); }
        }

        public void Create()
        {
            if (Exists) return;
            // Opening in update mode creates a missing archive file; for a folder, an empty entry
            // named by the prefix marks it, so Exists becomes true.
            Update(a =>
            {
                if (_prefix.Length > 0) a.CreateEntry(_prefix);
            });
        }

        public byte[] ReadFile(string name)
        {
            // Null stands both for a missing archive and, below, for a missing entry.
            if (!File.Exists(_file)) return null;
            return Read(a =>
            {
                var entry = a.GetEntry(_prefix + name);
                if (entry == null) return null;
                using (var source = entry.Open())
                using (var target = new MemoryStream())
                {
                    source.CopyTo(target);
                    return target.ToArray();
                }
            });
        }

        public void WriteFile(string name, byte[] data)
        {
            Update(a => Write(a, _prefix + name, data));
        }

        public bool DeleteFile(string name)
        {
            // A missing entry returns false without asking the write callback or opening the
            // archive for update.
            if (ReadFile(name) == null) return false;
            Update(a => a.GetEntry(_prefix + name).Delete());
            return true;
        }

        public bool MoveFile(string oldName, string newName)
        {
            byte[] data = ReadFile(oldName);
            // Refuses when the old entry is missing or the new name is taken, so a move never
            // overwrites; the data read here is written before the old entry is deleted, inside
            // one update.
            if (data == null || ReadFile(newName) != null) return false;
            Update(a =>
            {
                Write(a, _prefix + newName, data);
                a.GetEntry(_prefix + oldName).Delete();
            });
            return true;
        }

        public IContainerStore GetFolder(string name)
        {
            // Touches no file, so the returned store may name a folder that is not there yet.
            return new ZipStore(_file, _prefix + name + "/", _onWriteFunc);
        }

        public bool DeleteFolder(string name)
        {
            // A null new name makes MoveFolder delete the entries instead of copying them.
            return MoveFolder(name, null);
        }

        /// <summary>
        /// Moves every entry under the old folder to the new one (deletes them for null).
        /// </summary>
        public bool MoveFolder(string oldName, string newName)
        {
            // The trailing '/' keeps folder "a" from matching the entries of a sibling folder
            // "ab".
            string from = _prefix + oldName + "/";
            string to = newName == null ? null : _prefix + newName + "/";
            if (!File.Exists(_file) || !Read(a => a.Entries.Any(e => e.FullName.StartsWith(from)))) return false;
            // Refuses when the target folder already has entries, so no merge or overwrite
            // happens.
            if (to != null && Read(a => a.Entries.Any(e => e.FullName.StartsWith(to)))) return false;
            Update(a =>
            {
                // ToList takes a snapshot, because entries are created and deleted while the loop
                // runs.
                foreach (var entry in a.Entries.Where(e => e.FullName.StartsWith(from)).ToList())
                {
                    if (to != null)
                    {
                        using (var source = entry.Open())
                        using (var target = new MemoryStream())
                        {
                            source.CopyTo(target);
                            // From "a/" to "b/", the entry "a/x/y.txt" becomes "b/x/y.txt", so
                            // subfolders move along.
                            Write(a, to + entry.FullName.Substring(from.Length), target.ToArray());
                        }
                    }
                    entry.Delete();
                }
            });
            return true;
        }

        /// <summary>
        /// The names directly under the prefix: files as they are, folders ending in '/'.
        /// </summary>
        private IEnumerable<string> Names()
        {
            if (!File.Exists(_file)) return new List<string>();
            // The length check drops the folder's own marker entry. Distinct folds a subfolder's
            // many entries into one name: with prefix "p/", the entries "p/f.txt", "p/s/1" and
            // "p/s/2" give "f.txt" and "s/".
            return Read(a => a.Entries
                .Where(e => e.FullName.StartsWith(_prefix) && e.FullName.Length > _prefix.Length)
                .Select(e =>
                {
                    string rest = e.FullName.Substring(_prefix.Length);
                    int slash = rest.IndexOf('/');
                    return slash < 0 ? rest : rest.Substring(0, slash + 1);
                })
                .Distinct()
                .ToList());
        }

        private static void Write(ZipArchive archive, string entryName, byte[] data)
        {
            var old = archive.GetEntry(entryName);
            // CreateEntry would otherwise add a second entry of the same name.
            if (old != null) old.Delete();
            var entry = archive.CreateEntry(entryName);
            using (var target = entry.Open())
            {
                target.Write(data, 0, data.Length);
            }
        }

        private T Read<T>(Func<ZipArchive, T> read)
        {
            using (var archive = ZipFile.OpenRead(_file))
            {
                return read(archive);
            }
        }

        private void Update(Action<ZipArchive> update)
        {
            // A refusal throws instead of returning false, and it comes before any directory or
            // file is touched.
            if (_onWriteFunc != null && !_onWriteFunc(_file))
                throw new IOException(string.Format("Writing {0} was refused.", _file));
            string folder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(_file));
            // Lets the first write create the archive inside a folder that does not exist yet.
            Directory.CreateDirectory(folder);
            // Disposing the archive at the end of the using block writes its changes back to the
            // file.
            using (var archive = ZipFile.Open(_file, ZipArchiveMode.Update))
            {
                update(archive);
            }
        }
    }
}
