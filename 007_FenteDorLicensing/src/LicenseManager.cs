/*
 * Looks up, registers and decodes licenses for a context, returning COM-visible license views
 * built from a shared feature map. Stored licenses are loaded from the store once per context and
 * cached. Registering a license clears the whole cache so the next lookup reloads from the store.
 * An InvalidKeyException yields the null license instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace FenteDor.Licensing
{
    [System.Runtime.InteropServices.Guid("30FA70C1-40BE-4317-A714-E2ECC28CD58E")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface ILicenseManager
    {
        ILicenseInfoItems GetAllLicenses(string context);
        ILicenseInfo GetExistingLicense(string authorizationCode, string context);
        ILicenseInfo RegisterLicense(string authorizationCode, string context, string key);
        ILicenseInfo Decode(string authorizationCode, string key);
    }

    public class LicenseManager : ILicenseManager
    {
        private FeatureMap _featureMap;
        private ILicenseStore _licenseStore;
        /// <summary>
        /// Cache of stored licenses per context, filled on first read and emptied by
        /// RegisterLicense.
        /// </summary>
        private Dictionary<string, ICollection<SoftwareLicense>> _licenseDictionary = new Dictionary<string, ICollection<SoftwareLicense>>();

        public LicenseManager(FeatureMap featureMap, ILicenseStore licenseStore)
        {
            _featureMap = featureMap;
            _licenseStore = licenseStore;
        }

        public ILicenseInfoItems GetAllLicenses(string context)
        {
            if (!_licenseDictionary.ContainsKey(context))
            {
                _licenseDictionary.Add(context, _licenseStore.GetAll(context));
            }

            var licenseInfoList = new List<ILicenseInfo>();

            foreach (var license in _licenseDictionary[context])
            {
                // Each call wraps every license in a new LicenseInfo, each with its own copy of
                // the feature map.
                licenseInfoList.Add(new LicenseInfo(_featureMap, license));
            }
            return new LicenseInfoItems(licenseInfoList);
        }

        public ILicenseInfo GetExistingLicense(string authorizationCode, string context)
        {
            if (!_licenseDictionary.ContainsKey(context))
            {
                _licenseDictionary.Add(context, _licenseStore.GetAll(context));
            }

            foreach (var license in _licenseDictionary[context])
            {
                // Codes match case-insensitively under the invariant culture, and the first match
                // in store order wins.
                if (license.AuthorizationCode.Equals(authorizationCode, StringComparison.InvariantCultureIgnoreCase))
                {
                    return new LicenseInfo(_featureMap, license);
                }
            }

            return LicenseInfo.Null;
        }

        public ILicenseInfo RegisterLicense(string authorizationCode, string context, string key)
        {
            try
            {
                // The cache is cleared before parsing, so even a rejected key forces the next
                // lookup to reload from the store.
                _licenseDictionary.Clear();
                var license = SoftwareLicense.Parse(authorizationCode, key);
                _licenseStore.Add(context, license);
                return new LicenseInfo(_featureMap, license);
            }
            catch (InvalidKeyException ex)
            {
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
                return LicenseInfo.Null;
            }

        }

        /// <summary>
        /// Parses and wraps the license while leaving both the store and the cache unchanged.
        /// </summary>
        public ILicenseInfo Decode(string authorizationCode, string key)
        {
            try
            {
                var license = SoftwareLicense.Parse(authorizationCode, key);
                return new LicenseInfo(_featureMap, license);
            }
            catch (InvalidKeyException)
            {
                return LicenseInfo.Null;
            }
        }
    }
}
