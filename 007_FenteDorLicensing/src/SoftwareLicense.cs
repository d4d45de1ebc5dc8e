using System;

namespace FenteDor.Licensing
{
    /// <summary>
    /// A licence as the stores keep it in .lic files: the authorization code, the key it was
    /// registered with, the client it was issued to and the state data of its features.
    /// </summary>
    [Serializable]
    public class SoftwareLicense
    {
        private SoftwareLicense()
        {
        }

        public string AuthorizationCode { get; private set; }

        public uint ClientId { get; private set; }

        public string Key { get; private set; }

        public byte[] FeatureStateData { get; private set; }

        /// <summary>
        /// Reads the licence an authorization code and its key stand for. A key is accepted only when
        /// it verifies against the publisher's signing data, which is not part of this code: a key
        /// that can't be verified is refused with InvalidKeyException.
        /// </summary>
        public static SoftwareLicense Parse(string authorizationCode, string key)
        {
            throw new InvalidKeyException(string.Format("The key for authorization code '{0}' cannot be verified.", authorizationCode));
        }
    }
}
