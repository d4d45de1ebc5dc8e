using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Sollavo.Core.Storage.Zip
{
    /// <summary>
    /// Keeps each container as a zip archive named by its id and the builder's extension: a child
    /// of a folder as an archive file in it, a child of an archive as a folder of that name inside
    /// it, and a root as the archive at the context's path.
    /// </summary>
    public class ZipBasedContainerBuilder : ContainerBuilderBase, IContainerFactory
    {
        public ZipBasedContainerBuilder(string extension = ".zip", Func<string, bool> onWriteFunc = null)
            : base(onWriteFunc)
        {
            Extension = extension;
        }

        public string Extension { get; private set; }

        public override IContainerFactory ContainerFactory
        {
            get { return this; }
        }

        public IContainerStore GetRoot(IContainerContext context)
        {
            return new ZipStore(context.Configuration.AsString, null, OnWriteFunc);
        }

        public IEnumerable<string> GetNames(IContainerStore parent)
        {
            var names = parent is ZipStore ? parent.FolderNames : parent.FileNames;
            return names.Where(n => n.EndsWith(Extension, StringComparison.OrdinalIgnoreCase) && n.Length > Extension.Length)
                        .Select(n => n.Substring(0, n.Length - Extension.Length))
                        .ToList();
        }

        public IContainerStore Get(IContainerStore parent, string name)
        {
            return parent is ZipStore
                ? parent.GetFolder(name + Extension)
                : new ZipStore(Path.Combine(parent.Path, name + Extension), null, OnWriteFunc);
        }

        public bool Delete(IContainerStore parent, string name)
        {
            return parent is ZipStore ? parent.DeleteFolder(name + Extension) : parent.DeleteFile(name + Extension);
        }

        public bool Rename(IContainerStore parent, string oldName, string newName)
        {
            return parent is ZipStore
                ? parent.MoveFolder(oldName + Extension, newName + Extension)
                : parent.MoveFile(oldName + Extension, newName + Extension);
        }
    }
}
