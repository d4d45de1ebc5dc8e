/*
 * Builds a ServiceConfiguration from a configuration section's XML when ConfigurationManager
 * requests it; the parent and context arguments are ignored, so nothing is inherited from a parent
 * section.
 */
using System.Configuration;
using System.Xml;

namespace FenteDor.Forms.Core
{
    internal class ServiceConfigurationHandler : IConfigurationSectionHandler
    {
        #region IConfigurationSectionHandler Members

        public virtual object Create(
            object parent,
            object context,
            XmlNode node)
        {
            ServiceConfiguration config = new ServiceConfiguration();
            config.LoadValuesFromConfigurationXml(node);
            return config;
        }

        #endregion
    }
}
