/*
 * Site URL string and API key exchanged with the settings endpoint.
 */
namespace Sollavo.iFirm.Client.Settings
{
    public class iFirmSettings
    {
        public string SiteUrl { get; set; }

        public string ApiKey { get; set; }
    }
}
