/*
 * Stands in for a missing or rejected license: every feature is off, it reports invalid, and its
 * code, key and client id are empty or zero.
 */
namespace FenteDor.Licensing
{
    internal class NullLicenseInfo : ILicenseInfo
    {
        public bool IsFeatureEnabled(string featureName)
        {
            return false;
        }

        public bool IsValid()
        {
            return false;
        }

        public string AuthorizationCode
        {
            get { return string.Empty; }
        }

        public uint ClientId
        {
            get { return 0; }
        }

        public string Key
        {
            get { return string.Empty; }
        }
    }
}
