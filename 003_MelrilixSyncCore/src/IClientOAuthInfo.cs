namespace Melrilix.SyncCore
{
    /// <summary>
    /// The OAuth client in use
    /// </summary>
    public interface IClientOAuthInfo
    {
        string ClientIdentifier { get; }

        string ClientSecret { get; }
    }
}
