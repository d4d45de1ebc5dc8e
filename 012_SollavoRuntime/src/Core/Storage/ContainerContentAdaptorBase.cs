using System;

namespace Sollavo.Core.Storage
{
    /// <summary>
    /// A content adaptor over a pair of conversions between the content's bytes and the object.
    /// </summary>
    public abstract class ContainerContentAdaptorBase<T> : IContainerContentAdaptor<T>
    {
        private readonly IContainerContent _content;
        private readonly Func<byte[], T> _reader;
        private readonly Func<T, byte[]> _writer;

        protected ContainerContentAdaptorBase(IContainerContent content, Func<byte[], T> reader, Func<T, byte[]> writer)
        {
            _content = content;
            _reader = reader;
            _writer = writer;
        }

        public T Read()
        {
            return _reader(_content.ReadData());
        }

        public void Write(T item)
        {
            _content.WriteData(_writer(item));
        }
    }
}
