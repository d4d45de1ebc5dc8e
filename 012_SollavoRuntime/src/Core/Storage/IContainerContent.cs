namespace Sollavo.Core.Storage
{
    /// <summary>
    /// One blob of bytes kept in a container under a typed key.
    /// </summary>
    public interface IContainerContent : IIdentifiable<ContainerKey>
    {
        IContainer Parent { get; }

        /// <summary>
        /// An empty array when nothing was written.
        /// </summary>
        byte[] ReadData();

        void WriteData(byte[] data);
    }
}
