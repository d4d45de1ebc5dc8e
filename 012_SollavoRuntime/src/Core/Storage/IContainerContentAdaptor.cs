namespace Sollavo.Core.Storage
{
    /// <summary>
    /// Reads and writes one content as a typed object.
    /// </summary>
    public interface IContainerContentAdaptor<T>
    {
        T Read();

        void Write(T item);
    }
}
