namespace Melrilix.SyncCore
{
    using System;
    using System.Collections.Specialized;
    using System.IO;

    /// <summary>
    /// Reads from and writes to a web site
    /// </summary>
    public interface IRemoteDatasource
    {
        int ReadStream(Uri address, Stream responseBody);

        void WriteStream(Uri address, Stream body, NameValueCollection extraData = null);

        string ReadString(Uri address, Stream requestBody);

        string ReadString(Uri address);
    }
}
