/*
 * Holds the flag that GetPortalEnabledAsync reads from the portal response.
 */
namespace Sollavo.iFirm.Client.Portal
{
    internal class PortalEnabledResponse
    {
        public bool Enabled { get; set; }
    }
}
