namespace Melrilix.SyncCore
{
    using System;
    using System.IO;

    /// <summary>
    /// Reads from and writes to a web site
    /// </summary>
    public interface IRemoteDatasource
    {
        int ReadStream(Uri address, Stream responseBody);

        string ReadString(Uri address);
    }
}
