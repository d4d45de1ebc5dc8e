/*
 * Holds package descriptors in one static, case-insensitive dictionary shared by every instance,
 * so each loading path merges into the same set. GetDescriptor loads the PackageInfo.xml runtime
 * resource on first use, then looks names up. Load(Stream) deserializes descriptors, merges them
 * with Add, and then requests the packageInformation configuration section, whose building can
 * merge configured module entries into the same dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using FenteDor.Core;
using FenteDor.Forms.Core;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.StaticData
{
    /// <summary>
    /// Used to store and retrieve information about packages.
    /// </summary>
    [Serializable, XmlRoot("PackageInformation")]
    public sealed class PackageInformation
    {
        public static PackageDescriptor GetDescriptor(string packageName)
        {
            // The flag is set only after a successful load, so a failed load is retried on the
            // next lookup.
            if (!_loaded)
            {
                Load();
            }
            PackageDescriptor descriptor;
            if (_packages.TryGetValue(packageName, out descriptor))
            {
                return descriptor;
            }
            // Unknown package names give null, not an exception.
            return null;
        }

        /// <summary>
        /// Loads package information from an xml stream.
        /// </summary>
        /// <param name="stream">Xml stream to load from.</param>
        public static PackageInformation Load(Stream stream)
        {
            var serializer = new XmlSerializer(typeof(PackageInformation));
            var instance = (PackageInformation)serializer.Deserialize(stream);
            // Items the serializer placed in _descriptors are merged into the shared dictionary,
            // then the list is cleared so it holds nothing stale.
            foreach (PackageDescriptor descriptor in instance._descriptors)
            {
                instance.Add(descriptor);
            }
            instance._descriptors.Clear();
            // The returned section is discarded; ConfigurationManager builds a section once and
            // caches it, so any effect of its handler happens only on the first request.
            System.Configuration.ConfigurationManager.GetSection(
                "FenteDor.Forms/packageInformation");
            return instance;
        }

        /// <summary>
        /// Loads package information from an Xml file within the runtime resources.
        /// </summary>
        public static PackageInformation Load()
        {
            // Once loaded, no resource is read again and an empty instance is returned; lookups go
            // through the static dictionary instead.
            if (_loaded)
            {
                return new PackageInformation();
            }
            using (Stream stream = ApplicationServices.Instance.RuntimeResources.GetResourceData("PackageInfo.xml"))
            {
                PackageInformation result = Load(stream);
                _loaded = true;
                return result;
            }
        }

        /// <summary>
        /// Loads package information from an Xml file.
        /// </summary>
        /// <param name="fileInfo">Xml file from which to load.</param>
        public static PackageInformation Load(FileInfo fileInfo)
        {
            // This path does not set the loaded flag, so a later GetDescriptor still loads the
            // resource and merges it in.
            if (!fileInfo.Exists)
            {
                throw new FileNotFoundException(string.Format("File {0} does not exist.", fileInfo.FullName));
            }

            using (var stream = fileInfo.OpenRead())
            {
                return Load(stream);
            }
        }

        public PackageDescriptor GetDescriptorByName(string name)
        {
            return GetDescriptor(name);
        }

        private static bool _loaded;
        private static Dictionary<String, PackageDescriptor> _packages = new Dictionary<string, PackageDescriptor>(StringComparer.OrdinalIgnoreCase);
        private Collection<PackageDescriptor> _descriptors = new Collection<PackageDescriptor>();

        /// <summary>
        ///  Creates a package and add it to dictionary PackageDescriptor
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private PackageDescriptor GetOrAdd(string name)
        {
            PackageDescriptor descriptor;

            // A missing name gets a placeholder descriptor holding only the name, which Add or
            // configuration loading then fills in.
            if (! _packages.TryGetValue(name,out descriptor))
            {
                descriptor = new PackageDescriptor(name);
                _packages.Add(descriptor.Name, descriptor);
            }

            return descriptor;
        }

        // Invoked by the custom configuration handler.
        internal void LoadValuesFromConfigurationXml(XmlNode node)
        {
            // Every child node is taken as a package with a required name attribute, and its
            // modules load into the shared descriptor for that name.
            foreach (XmlNode packageNode in node)
            {
                var md = GetOrAdd(ConfigurationHelper.GetAttributeValue(packageNode, "name", true));
                md.LoadValuesFromConfigurationXML(packageNode);
            }
        }

        public PackageInformation()
        {
        }

        #region IPackageInformation Members

        [XmlArray("Descriptors"), XmlArrayItem("Package", typeof(PackageDescriptor))]
        public Collection<PackageDescriptor> Descriptors
        {
            get
            {
                // Each get replaces _descriptors with a snapshot of all shared packages, so
                // serialization sees every loaded package, not just this instance's.
                _descriptors =
                    new Collection<PackageDescriptor>(new List<PackageDescriptor>(_packages.Values));

                return _descriptors;
            }
            set
            {
                // Assigned items are merged through Add rather than stored.
                foreach (PackageDescriptor item in value)
                {
                    Add(item);
                }
            }
        }

        public void Add(object item)
        {
            var newLegislation = item as PackageDescriptor;
            if (newLegislation == null)
            {
                return;
            }

            PackageDescriptor legislation = GetOrAdd(newLegislation.Name);
            
            // Merging is first-wins per field: a value is copied only if the stored one is unset,
            // e.g. stored Id 0 and new Id 5 gives 5, while stored 3 and new 5 keeps 3;
            // non-descriptor items are ignored.
            if (newLegislation.Id != 0 && legislation.Id == 0)
            {
                legislation.Id = newLegislation.Id;
            }

            if (!string.IsNullOrEmpty(newLegislation.LongName) && string.IsNullOrEmpty(legislation.LongName))
            {
                legislation.LongName = newLegislation.LongName;
            }

             if (!string.IsNullOrEmpty(newLegislation.BaseModuleName) && string.IsNullOrEmpty(legislation.BaseModuleName))
            {
                legislation.BaseModuleName = newLegislation.BaseModuleName;
            }

        }
        #endregion
    }
}
