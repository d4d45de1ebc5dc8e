using System;
using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Settings
{
    /// <summary>
    /// Interface for a service storing iFirm settings.
    /// </summary>
    public interface ISettingsService
    {
        /// <summary>
        /// Stores the specified iFirm settings locally.
        /// </summary>
        /// <param name="siteUrl">Local iFirm site URL.</param>
        /// <param name="apiKey">Specified iFirm API key.</param>
        Task StoreSettingsAsync(Uri siteUrl, string apiKey);

        /// <summary>
        /// Gets the local iFirm settings.
        /// </summary>
        Task<iFirmSettings> GetSettingsAsync();
    }
}
