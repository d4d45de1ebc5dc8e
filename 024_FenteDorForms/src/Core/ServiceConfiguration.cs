/*
 * Maps service names, ignoring case, to type names read from configuration XML and creates an
 * instance of the mapped type on request; GetConfig supplies the section's map or an empty one.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Xml;

namespace FenteDor.Forms.Core
{
    internal class ServiceConfiguration
    {
        #region Fields

        private Dictionary<string, string> services = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        #endregion

        #region Methods

        /// <summary>
        /// Applies add, remove and clear elements in document order, so clear drops earlier
        /// entries; other element names are skipped, a repeated add name throws, and removing an
        /// absent name does nothing.
        /// </summary>
        internal void LoadValuesFromConfigurationXml(XmlNode node)
        {
            foreach (XmlNode serviceNode in node.ChildNodes)
            {
                switch (serviceNode.Name)
                {
                    case "add":
                        services.Add(serviceNode.Attributes["name"].Value, serviceNode.Attributes["type"].Value);
                        break;
                    case "remove":
                        services.Remove(serviceNode.Attributes["name"].Value);
                        break;
                    case "clear":
                        services.Clear();
                        break;
                }
            }
        }

        public static ServiceConfiguration GetConfig()
        {
            ServiceConfiguration serviceConfig = ConfigurationManager.GetSection("FenteDor.Forms/services") as ServiceConfiguration;

            return serviceConfig != null ? serviceConfig : new ServiceConfiguration();
        }

        public bool ServiceExists(string name)
        {
            return services.ContainsKey(name);
        }

        public object GetService(string name)
        {
            string sType = string.Empty;

            // Unknown names throw rather than return null.
            if (!services.TryGetValue(name, out sType))
            {
                throw new FormEngineException("Unable to create the service requested");
            }

            // Each call resolves the type string with Type.GetType and builds a new instance
            // through its parameterless constructor.
            System.Type type = System.Type.GetType(sType);
            return Activator.CreateInstance(type);
        }

        #endregion
    }
}
