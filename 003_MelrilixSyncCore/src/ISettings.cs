namespace Melrilix.SyncCore
{
    using System;

    /// <summary>
    /// Settings for syncing with the web site, kept by the program that runs the sync (Settings.xml)
    /// </summary>
    public interface ISettings
    {
        /// <summary>
        /// Gets the address of the web site
        /// </summary>
        string SiteUrl { get; }

        /// <summary>
        /// Gets the time of the last contact sync, in UTC
        /// </summary>
        DateTime LastTaxContactSyncUtc { get; }

        /// <summary>
        /// Gets the clients file; the sync's lock file sits beside it
        /// </summary>
        string ClientsFile { get; }

        /// <summary>
        /// Gets the folder for the sync's data
        /// </summary>
        string DataFolder { get; }

        /// <summary>
        /// Gets the minutes between two syncs
        /// </summary>
        int Interval { get; }

        /// <summary>
        /// Gets the OAuth2 tokens
        /// </summary>
        OAuthData OAuth { get; }

        /// <summary>
        /// Gets the OAuth1 consumer key
        /// </summary>
        string OAuth1ConsumerKey { get; }

        /// <summary>
        /// Reloads the settings
        /// </summary>
        void Load();

        /// <summary>
        /// Saves the settings
        /// </summary>
        void Save();
    }
}
