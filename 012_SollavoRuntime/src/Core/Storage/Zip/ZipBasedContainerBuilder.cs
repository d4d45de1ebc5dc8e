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
        private readonly string _extension;

        public ZipBasedContainerBuilder(string extension = ".zip", Func<string, bool> onWriteFunc = null)
            : base(onWriteFunc)
        {
            _extension = extension;
        }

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
            return names.Where(n => n.EndsWith(_extension, StringComparison.OrdinalIgnoreCase) && n.Length > _extension.Length)
                        .Select(n => n.Substring(0, n.Length - _extension.Length))
                        .ToList();
        }

        public IContainerStore Get(IContainerStore parent, string name)
        {
            return parent is ZipStore
                ? parent.GetFolder(name + _extension)
                : new ZipStore(Path.Combine(parent.Path, name + _extension), null, OnWriteFunc);
        }

        public bool Delete(IContainerStore parent, string name)
        {
            return parent is ZipStore ? parent.DeleteFolder(name + _extension) : parent.DeleteFile(name + _extension);
        }

        public bool Rename(IContainerStore parent, string oldName, string newName)
        {
            return parent is ZipStore
                ? parent.MoveFolder(oldName + _extension, newName + _extension)
                : parent.MoveFile(oldName + _extension, newName + _extension);
        }
    }
}
