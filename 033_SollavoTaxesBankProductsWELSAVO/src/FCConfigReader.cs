/*
 * Reads service request settings from an XML stream into an FCConfig. If the root element is not
 * SvcReqConfig, Read returns FCConfig.DefaultConfig. Otherwise it maps six child elements through
 * GetElementValue. VerifyConfig then uses reflection to replace every empty string property with
 * the value of the same-named property on the default config.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Sollavo.Taxes.BankProducts.WELSAVO
    {
	public class FCConfigReader
	{
        public FCConfig Read(Stream stream)
        {
            var xDocument = XDocument.Load(new StreamReader(stream));

            if (xDocument == null)
                throw new Exception("Unable to read an xml document from the passed stream in XmlEtlConfigurationReader");


			// Element checks only the root's name. A root with any other name gives null here, and
			// the whole default config is returned.
			var configElement = xDocument.Element("SvcReqConfig");
            
            if (configElement == null)
                return FCConfig.DefaultConfig;
            
            // The XML element UsrID feeds the property UserID, so the two names differ. Each
            // missing child element becomes an empty string.
            var config = new FCConfig
                             {
                                 BaseUrl = GetElementValue(configElement.Element("BaseUrl")),
                                 SrcID = GetElementValue(configElement.Element("SrcID")),
                                 TestInd = GetElementValue(configElement.Element("TestInd")),
                                 RoutingID = GetElementValue(configElement.Element("RoutingID")),
                                 UserID = GetElementValue(configElement.Element("UsrID")),
                                 Pwd = GetElementValue(configElement.Element("Pwd"))
            };

            // This step must run after the initializer, because it turns the empty strings left by
            // missing elements into default values.
            VerifyConfig(ref config);

            return config;
            
		}

		#region Helpers
        private static string GetElementValue(XElement element)
        {
            // A missing element becomes the empty string, which VerifyConfig treats as unset.
            return element == null ? string.Empty : element.Value;
        }

        private void VerifyConfig(ref FCConfig config)
        {

            foreach (var prop in config.GetType().GetProperties())
            {
                var propName = prop.Name;
                var val = prop.GetValue(config, null);
                
                // Only empty strings trigger replacement. Non-empty values and non-string values
                // are kept.
                if (val.Equals(string.Empty))
                {
                    bool MatchName(PropertyInfo property)
                    {
                        return propName.Equals(property.Name, StringComparison.CurrentCultureIgnoreCase);
                    }

                    // Matches default properties by name, ignoring case, and copies the matched
                    // value across. If the default also holds an empty string, the property stays
                    // empty.
                    foreach (var o in FCConfig.DefaultConfig.GetType().GetProperties().Where((MatchName)).Select(prop2 => prop2.GetValue(FCConfig.DefaultConfig, null)))
                    {
                        prop.SetValue(config, o, null);
                    }
                }
            }
        }
		#endregion
        }
    }
