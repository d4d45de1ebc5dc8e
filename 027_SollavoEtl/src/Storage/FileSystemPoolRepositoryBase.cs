/*
 * Stores one pool per file in a single directory, keyed by file name without the extension.
 * Reading and writing are delegated to the injected reader and writer. Keys come from a fresh
 * directory listing each time, so Count, Items and Clear always reflect what is on disk.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sollavo.Core;
using Sollavo.Etl.IO;

namespace Sollavo.Etl.Storage
{
    public class FileSystemPoolRepositoryBase<TPool, TItem> : IItemRepository<string, TPool>, IClearable
        where TPool : IPool<TItem>
    {
        private readonly string _fileExtension;

        protected readonly DirectoryInfo DirectoryRoot;
        protected readonly IPoolReader<TPool> PoolReader;
        protected readonly IPoolWriter<TPool> PoolWriter;

        public FileSystemPoolRepositoryBase(DirectoryInfo directoryRoot, string fileExtension,
            IPoolReader<TPool> poolReader, IPoolWriter<TPool> poolWriter)
        {
            DirectoryRoot = directoryRoot;

            // A leading dot is added if missing. For example, "slotpoolx" becomes ".slotpoolx".
            _fileExtension = fileExtension.StartsWith(".") ? fileExtension : ("." + fileExtension);
            PoolReader = poolReader;
            PoolWriter = poolWriter;
        }

        public virtual TPool GetItem(string key)
        {
            var fileName = GetFileName(key);

            // Opens read-only, but allows other readers. A missing file throws from File.Open.
            using (var reader = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return PoolReader.Read(reader);
            }
        }

        /// <summary>
        /// Returns true whether or not a file existed, because File.Delete does not fail on a
        /// missing file.
        /// </summary>
        public bool Delete(string key)
        {
            var fileName = GetFileName(key);

            File.Delete(fileName);

            return true;
        }

        public int Count => Keys.Count();

        /// <summary>
        /// Only the top directory is searched. Every occurrence of the extension text is removed
        /// from the name. For example, "pool1.slotpoolx" gives "pool1".
        /// </summary>
        public virtual IEnumerable<string> Keys => DirectoryRoot
            .GetFiles("*" + _fileExtension, SearchOption.TopDirectoryOnly)
            .Select(fsi => fsi.Name.Replace(fsi.Extension, string.Empty));

        /// <summary>
        /// Lazy: each enumeration reads and parses every file again.
        /// </summary>
        public IEnumerable<TPool> Items => Keys.Select(GetItem);

        public virtual void Add(string key, TPool item)
        {
            var fileName = GetFileName(key);

            // File.Create overwrites any existing file with the same key.
            using (var writer = File.Create(fileName))
            {
                PoolWriter.Write(writer, item);
            }
        }

        private string GetFileName(string name)
        {
            var fullName = $"{name}{_fileExtension}";
            return Path.Combine(DirectoryRoot.FullName, fullName);
        }

        /// <summary>
        /// The listing is taken before deleting starts, so removing files during the loop does not
        /// disturb it.
        /// </summary>
        public void Clear()
        {
            Keys.ForEach(k => Delete(k));
        }
    }
}
