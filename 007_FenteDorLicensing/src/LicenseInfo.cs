/*
 * Wraps a parsed license together with its own copy of the feature map, whose state data is set
 * from the license so feature queries answer for that license. A companion class exposes a list of
 * these wrappers to COM as an indexed collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace FenteDor.Licensing
{
    internal class LicenseInfo : ILicenseInfo
    {
        private FeatureMap _featureMap;
        private SoftwareLicense _license;

        /// <summary>
        /// Returns a new NullLicenseInfo on each access, whose answers are all negative or empty.
        /// </summary>
        public static ILicenseInfo Null
        {
            get { return new NullLicenseInfo(); }
        }

        public LicenseInfo(FeatureMap featureMap, SoftwareLicense license)
        {
            if (featureMap == null)
            {
                throw new ArgumentNullException("featureMap");
            }

            if (license == null)
            {
                throw new ArgumentNullException("license");
            }

            // The feature map is deep-copied by a binary serialization round trip, so setting
            // StateData below changes only this instance's copy and not the map shared by the
            // caller.
            var buffer = new MemoryStream();
            IFormatter formatter = new BinaryFormatter();
            formatter.Serialize(buffer, featureMap);

            buffer.Position = 0;
            _featureMap = (FeatureMap) formatter.Deserialize(buffer);
            _license = license;
            _featureMap.StateData = _license.FeatureStateData;
        }

        public string AuthorizationCode
        {
            get { return _license.AuthorizationCode; }
        }

        public uint ClientId
        {
            get { return _license.ClientId; }
        }

        public string Key
        {
            get { return _license.Key; }
        }

        public bool IsFeatureEnabled(string featureName)
        {
            return _featureMap.IsFeatureEnabled(featureName);
        }

        public bool IsValid()
        {
            // Returns true for any wrapped license; NullLicenseInfo supplies the false case.
            return true;
        }
    }

    internal class LicenseInfoItems : ILicenseInfoItems
    {
        private IList<ILicenseInfo> _licenseInfoList;

        /// <summary>
        /// The list is kept by reference, not copied.
        /// </summary>
        public LicenseInfoItems(IList<ILicenseInfo> licenseInfoList)
        {
            _licenseInfoList = licenseInfoList;
        }

        ILicenseInfo ILicenseInfoItems.this[int index]
        {
            get { return _licenseInfoList[index]; }
        }

        int ILicenseInfoItems.Count
        {
            get { return _licenseInfoList.Count; }
        }
    }
}
