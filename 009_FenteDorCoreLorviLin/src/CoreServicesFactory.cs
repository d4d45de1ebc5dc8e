/*
 * Each GetCipher call hands native clients a new CipherInterop typed as ICipher, and no instance
 * is cached.
 */
using FenteDor.Core;
using FenteDor.Core.DelphiInterop;

namespace FenteDor.Core.LorviLin
{
    public sealed class CoreServicesFactory : ICoreServicesFactory
    {
        #region ICoreServicesFactory

        public ICipher GetCipher()
        {
            return new CipherInterop();
        }

        #endregion
    }
}
