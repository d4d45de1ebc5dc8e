using System;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// What the folder and zip builders share: contents are files in their container's store,
    /// metadata is a file beside them, and the changes of a container are reported by it.
    /// </summary>
    public abstract class ContainerBuilderBase : IContainerBuilder
    {
        private readonly IContentFactory _contentFactory = new SameContainerContentFactory();

        /// <param name="onWriteFunc">Asked with the path before each change of a file or folder;
        /// false refuses the change. Null allows every change.</param>
        protected ContainerBuilderBase(Func<string, bool> onWriteFunc)
        {
            OnWriteFunc = onWriteFunc;
        }

        protected Func<string, bool> OnWriteFunc { get; private set; }

        public abstract IContainerFactory ContainerFactory { get; }

        public IContentFactory SameContainerContentFactory
        {
            get { return _contentFactory; }
        }

        public IDescriptorReader GetContainerMetadataReader(string fileName)
        {
            return new ContainerMetadataFile(fileName);
        }

        public IDescriptorWriter GetContainerMetadataWriter(string fileName)
        {
            return new ContainerMetadataFile(fileName);
        }

        public IContainerObservableChanges<ContainerKey> GetContainerObservableSubjectHost(IContainer container)
        {
            return new ContainerObservableSubjectHost(container);
        }
    }
}
