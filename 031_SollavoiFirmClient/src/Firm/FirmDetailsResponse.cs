/*
 * Both firm calls deserialize into this wrapper, and each reads one of its two properties.
 */
namespace Sollavo.iFirm.Client.Firm
{
    internal class FirmDetailsResponse : BaseResponse
    {
        public FirmDetails Firm { get; set; }

        public ModuleLicenseDetails ModuleLicenseDetail { get; set; }
    }
}
