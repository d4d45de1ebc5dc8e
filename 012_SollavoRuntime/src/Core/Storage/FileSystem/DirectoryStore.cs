/*
 * Keeps a container store on the local file system. File and folder names are joined onto the
 * store's path, and reads and listings tolerate a missing folder. Every change first passes its
 * path to the optional write callback, which can refuse it with an IOException. Child stores made
 * by GetFolder share the same callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Sollavo.Core.Storage.FileSystem
{
    /// <summary>
    /// A container's store as a folder on disk. The folder is made on the first write.
    /// </summary>
    public class DirectoryStore : IContainerStore
    {
        private readonly Func<string, bool> _onWriteFunc;

        public DirectoryStore(string path, Func<string, bool> onWriteFunc)
        {
            Path = path;
            _onWriteFunc = onWriteFunc;
        }

        public string Path { get; private set; }

        public bool Exists
        {
            get { return Directory.Exists(Path); }
        }

        public IEnumerable<string> FileNames
        {
            // Returns plain names rather than full paths, and an empty list when the folder is
            // missing.
            get { return Exists ? Directory.GetFiles(Path).Select(System.IO.Path.GetFileName).ToList() : new List<string>(); }
        }

        public IEnumerable<string> FolderNames
        {
            get { return Exists ? Directory.GetDirectories(Path).Select(System.IO.Path.GetFileName).ToList() : new List<string>(); }
        }

        public void Create()
        {
            Allow(Path);
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(Path);
        }

        public byte[] ReadFile(string name)
        {
            string file = Combine(name);
            // A missing file gives null rather than an exception.
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        public void WriteFile(string name, byte[] data)
        {
            string file = Combine(name);
            Allow(file);
            // The folder and any missing parents are made before the write, so the first file
            // written to a new store creates its folder. File.WriteAllBytes replaces an existing
            // file.
            Directory.CreateDirectory(Path);
            File.WriteAllBytes(file, data);
        }

        public bool DeleteFile(string name)
        {
            string file = Combine(name);
            if (!File.Exists(file)) return false;
            Allow(file);
            File.Delete(file);
            return true;
        }

        public bool MoveFile(string oldName, string newName)
        {
            string from = Combine(oldName), to = Combine(newName);
            // Returns false without asking the callback when the source is missing or the target
            // already exists, so a move never overwrites anything.
            if (!File.Exists(from) || File.Exists(to)) return false;
            Allow(from);
            // Both paths are asked, and either refusal throws before anything moves.
            Allow(to);
            File.Move(from, to);
            return true;
        }

        public IContainerStore GetFolder(string name)
        {
            return new DirectoryStore(Combine(name), _onWriteFunc);
        }

        public bool DeleteFolder(string name)
        {
            string folder = Combine(name);
            if (!Directory.Exists(folder)) return false;
            Allow(folder);
            // Deletes recursively, removing the child container's files and sub-folders.
            Directory.Delete(folder, true);
            return true;
        }

        public bool MoveFolder(string oldName, string newName)
        {
            string from = Combine(oldName), to = Combine(newName);
            if (!Directory.Exists(from) || Directory.Exists(to)) return false;
            Allow(from);
            Allow(to);
            Directory.Move(from, to);
            return true;
        }

        private string Combine(string name)
        {
            return System.IO.Path.Combine(Path, name);
        }

        private void Allow(string path)
        {
            if (_onWriteFunc != null && !_onWriteFunc(path))
                throw new IOException(string.Format("Writing {0} was refused.", path));
        }
    }
}
