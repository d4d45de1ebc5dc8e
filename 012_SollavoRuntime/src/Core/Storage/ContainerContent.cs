/*
 * Gives one content of a container access to its bytes. The content's definition picks the factory
 * that keeps it, the parent container supplies the store, and the name is the content's storage
 * name inside that store.
 */
namespace Sollavo.Core.Storage
{
    /// <summary>
    /// A content of a <see cref="Container"/>, read and written through its definition's factory.
    /// </summary>
    internal class ContainerContent : IContainerContent
    {
        private readonly Container _parent;
        private readonly ContentDefinition _definition;
        private readonly string _name;

        public ContainerContent(Container parent, ContainerKey id, ContentDefinition definition, string name)
        {
            _parent = parent;
            Id = id;
            _definition = definition;
            _name = name;
        }

        public ContainerKey Id { get; private set; }

        public IContainer Parent
        {
            get { return _parent; }
        }

        public byte[] ReadData()
        {
            // A missing content reads as an empty array, because the factory returns null when
            // nothing is stored.
            return _definition.ContentFactory.Read(_parent.Store, _name) ?? new byte[0];
        }

        public void WriteData(byte[] data)
        {
            // The parent's check runs before the factory is reached. Null data is stored as zero
            // bytes.
            _parent.CheckWritable();
            _definition.ContentFactory.Write(_parent.Store, _name, data ?? new byte[0]);
        }
    }
}
