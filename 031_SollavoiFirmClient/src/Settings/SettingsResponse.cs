/*
 * Wraps iFirmSettings under Settings, serving as both request body and response.
 */
namespace Sollavo.iFirm.Client.Settings
{
    internal class SettingsResponse : BaseResponse
    {
        public iFirmSettings Settings { get; set; }
    }
}
