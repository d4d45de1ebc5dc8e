/*
 * Describes one package: its name, id, long name, base module name and a case-insensitive set of
 * module descriptors keyed by module name. Modules come from configuration XML through
 * LoadValuesFromConfigurationXML, which requires a base module to remain afterwards, while ReadXml
 * fills only the four attributes. Enumerating the descriptor walks its modules, and module
 * availability is checked against runtime resources rather than the module set.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using FenteDor.Core;
using FenteDor.Forms.Core;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.StaticData
{
    [Serializable]
    public class PackageDescriptor : Descriptor<PackageStaticData>, IEnumerable<ModuleDescriptor>,
        IXmlSerializable
    {
        private int _id;
        /// <summary>
        /// Keys use ordinal case-insensitive comparison, so "Core" and "CORE" name the same module,
        /// and Add throws on such a duplicate.
        /// </summary>
        private Dictionary<string, ModuleDescriptor> _modules =
            new Dictionary<string, ModuleDescriptor>(StringComparer.OrdinalIgnoreCase);
        private string _name = String.Empty;
        private string _longName = string.Empty;
        private string _baseModuleName = string.Empty;

        public PackageDescriptor()
        {
        }

        public PackageDescriptor(int id, string name, string longName, string baseModuleName)
        {
            _name = name;
            _id = id;
            _longName = longName;
            _baseModuleName = baseModuleName;
        }

        public PackageDescriptor(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Expects a moduleInformation child and applies its add, remove and clear elements in
        /// document order; available must parse as true or false, ignoring case, and every add
        /// attribute is requested as required.
        /// </summary>
        internal void LoadValuesFromConfigurationXML(XmlNode node)
        {
            XmlNode moduleInformationNode = node.SelectSingleNode("moduleInformation");

            foreach (XmlNode moduleNode in moduleInformationNode)
            {
                switch (moduleNode.Name)
                {
                    case "add":
                        var md = new ModuleDescriptor(
                            ConfigurationHelper.GetAttributeValue(moduleNode, "name", true),
                            Boolean.Parse(ConfigurationHelper.GetAttributeValue(moduleNode, "available", true)),
                            ConfigurationHelper.GetAttributeValue(moduleNode, "classification", true),
                            ConfigurationHelper.GetAttributeValue(moduleNode, "longName", true));
                        this.Add(md);
                        break;

                    case "remove":
                        _modules.Remove(ConfigurationHelper.GetAttributeValue(moduleNode, "name", true));
                        break;

                    case "clear":
                        _modules.Clear();
                        break;

                    default:
                        break;
                }
            }
            // The check runs after all elements, so a clear followed by adds still passes if one
            // added module is a base module; a package left without one throws, naming the
            // package.
            if (GetBaseModule() == null)
            {
                throw ConfigurationHelper.CreateException(Resources.PackageInformationNoBaseModule, Name);
            }
        }

        [XmlAttribute("Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute("Id")]
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        [XmlAttribute("LongName")]
        public string LongName
        {
            get { return _longName; }
            set { _longName = value; }
        }

        [XmlAttribute("BaseModuleName")]
        public string BaseModuleName
        {
            get { return _baseModuleName; }
            set { _baseModuleName = value; }
        }

        public void Add(ModuleDescriptor descriptor)
        {
            // Keyed by the descriptor's own name; a name already present, in any casing, makes
            // Dictionary.Add throw.
            _modules.Add(descriptor.Name, descriptor);
        }

        public ModuleDescriptor GetModuleInformation(string moduleName)
        {
            ModuleDescriptor md;

            // Returns null rather than throwing for an unknown name.
            if (_modules.TryGetValue(moduleName, out md))
            {
                return md;
            }
            else
                return null;
        }

        public ModuleDescriptor GetBaseModule()
        {
            // Returns the first flagged module in dictionary enumeration order, and null when none
            // is flagged, which is the case the configuration check rejects.
            foreach (KeyValuePair<string, ModuleDescriptor> kvp in _modules)
            {
                if (kvp.Value.IsBaseModule)
                {
                    return kvp.Value;
                }
            }
            return null;
        }

        public bool GetIsModuleAvailable(string moduleName)
        {
            // Consults only the runtime resources for the full name built from package and module
            // name, not the module set or its available flag.
            return ApplicationServices.Instance.RuntimeResources.ResourceExists(ModuleDescriptor.GetFullName(Name, moduleName));
        }

        public override void PopulateFrom(PackageStaticData item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Only the name is copied; id, long name, base module name and modules keep their
            // current values.
            _name = item.Name;
        }

        #region IEnumerable<ModuleDescriptor> Members

        public IEnumerator<ModuleDescriptor> GetEnumerator()
        {
            // Iterates lazily, so changing the module set during enumeration throws on the next
            // step.
            foreach (ModuleDescriptor md in _modules.Values)
            {
                yield return md;
            }
        }

        #endregion
        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Each attribute is optional and overwrites its property only when present; Id must be an
        /// integer string or Convert.ToInt32 throws.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // Read the name attribute for descriptors stored for UEL Packages
            if (reader.MoveToAttribute("Name"))
            {
                Name = reader.Value;
            }

            // Read the Id attribute for descriptors stored for Legislation
            if (reader.MoveToAttribute("Id"))
            {
                Id = Convert.ToInt32(reader.Value);
            }

            // Read the LongName attribute for descriptors stored for Legislation
            if (reader.MoveToAttribute("LongName"))
            {
                LongName = reader.Value;
            }

            // Read the BaseModuleName attribute for descriptors stored for Legislation
            if (reader.MoveToAttribute("BaseModuleName"))
            {
                BaseModuleName = reader.Value;
            }

            // MoveToElement succeeds only when the reader was left on an attribute; the reader
            // then skips ahead to the next Package element, and no module entries are read from
            // the XML.
            if (reader.MoveToElement())
            {
                reader.ReadToFollowing("Package");
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
