namespace Sollavo.Core.Download
{
    /// <summary>
    /// Gives the base address of the server of a type ("http", ...) for a tax year, ending with a
    /// slash, or an empty string when there is none.
    /// </summary>
    public interface IServerInfo
    {
        string Server(string year, string type);
    }
}
