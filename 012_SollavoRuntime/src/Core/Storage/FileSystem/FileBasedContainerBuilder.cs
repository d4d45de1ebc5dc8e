using System;
using System.Collections.Generic;

namespace Sollavo.Core.Storage.FileSystem
{
    /// <summary>
    /// Keeps each container as a folder: a root at the context's path, a child as a sub-folder
    /// of its parent's store (on disk, or inside the parent's archive).
    /// </summary>
    public class FileBasedContainerBuilder : ContainerBuilderBase, IContainerFactory
    {
        public FileBasedContainerBuilder(Func<string, bool> onWriteFunc = null)
            : base(onWriteFunc)
        {
        }

        public override IContainerFactory ContainerFactory
        {
            get { return this; }
        }

        public IContainerStore GetRoot(IContainerContext context)
        {
            return new DirectoryStore(context.Configuration.AsString, OnWriteFunc);
        }

        public IEnumerable<string> GetNames(IContainerStore parent)
        {
            return parent.FolderNames;
        }

        public IContainerStore Get(IContainerStore parent, string name)
        {
            return parent.GetFolder(name);
        }

        public bool Delete(IContainerStore parent, string name)
        {
            return parent.DeleteFolder(name);
        }

        public bool Rename(IContainerStore parent, string oldName, string newName)
        {
            return parent.MoveFolder(oldName, newName);
        }
    }
}
