/*
 * Builds a PackageInformation from a configuration section, whose package entries merge into the
 * dictionary shared by all PackageInformation instances; parent and context are ignored.
 */
using System;
using System.Configuration;
using System.Xml;

namespace FenteDor.Forms.StaticData
{
    internal class PackageInformationConfigurationHandler : IConfigurationSectionHandler
    {
        #region IConfigurationSectionHandler Members

        public object Create(Object parent, object configContext, XmlNode section)
        {
            var config = new PackageInformation();
            config.LoadValuesFromConfigurationXml(section);
            return config;
        }

        #endregion
    }
}
