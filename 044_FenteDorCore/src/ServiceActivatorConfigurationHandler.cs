/*
 * Turns a configuration section's XML into a ServiceActivatorTypeMappings object. Create makes an
 * empty mappings object and passes it to LoadValues. LoadValues applies the add, remove and clear
 * child elements in document order, so each element acts on the state left by the ones before it.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Xml;

namespace FenteDor.Core
{
    class ServiceActivatorConfigurationHandler : IConfigurationSectionHandler
    {
        private const string ServiceType = "serviceType";

        private const string MappedType = "type";

        private static void LoadValues(ServiceActivatorTypeMappings mappings, XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    case "add":
                        string serviceTypeName = ConfigurationHelper.GetAttributeValue(child, ServiceType, true);
                        string mappedTypeName = ConfigurationHelper.GetAttributeValue(child, MappedType, true);
                        mappings.Add(serviceTypeName, mappedTypeName);
                        break;
                    case "remove":
                        string servTypeName = ConfigurationHelper.GetAttributeValue(child, ServiceType, true);
                        mappings.Remove(servTypeName);
                        break;
                    case "clear":
                        mappings.Clear();
                        break;
                    // Any other child, including comment and whitespace nodes, is silently
                    // skipped.
                    default:
                        break;
                }

            }

        }

        /// <summary>
        /// The parent and context arguments are ignored, so the result reflects only this node and
        /// is not merged with a parent section's mappings.
        /// </summary>
        public virtual object Create(object parent, object context, XmlNode node)
        {
            ServiceActivatorTypeMappings mappings = new ServiceActivatorTypeMappings();
            LoadValues(mappings, node);
            return mappings;
        }

    }
}
