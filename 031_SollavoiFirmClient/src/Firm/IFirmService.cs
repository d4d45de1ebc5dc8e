using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Firm
{
    /// <summary>
    /// Firm service interface.
    /// </summary>
    public interface IFirmService
    {
        /// <summary>
        /// Gets firm details.
        /// </summary>
        Task<FirmDetails> GetAsync();

        /// <summary>
        /// Get firm module licenses details.
        /// </summary>
        Task<ModuleLicenseDetails> GetModuleLicenses();
    }
}
