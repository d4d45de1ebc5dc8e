// Stand-in for Unity.Configuration (Microsoft.Practices.Unity.Configuration), which NuGet does not
// serve here: the "unity" section of the application configuration and LoadConfiguration, which
// registers each <register type="..." mapTo="..."/> of its <container> (assembly-qualified names).
using System;
using System.Configuration;
using System.Xml;
using Unity;

namespace Microsoft.Practices.Unity.Configuration
{
    /// <summary>
    /// Only register elements' type and mapTo are read, as Type.GetType names, each registered
    /// unnamed; real Unity configuration also reads aliases, names and lifetimes.
    /// </summary>
    public class UnityConfigurationSection : ConfigurationSection
    {
        public const string SectionName = "unity";

        internal XmlElement Xml { get; private set; }

        protected override void DeserializeSection(XmlReader reader)
        {
            var document = new XmlDocument();
            document.Load(reader);
            Xml = document.DocumentElement;
        }

        public void Configure(IUnityContainer container)
        {
            foreach (XmlElement register in Xml.SelectNodes("*[local-name()='container']/*[local-name()='register']"))
            {
                var from = Type.GetType(register.GetAttribute("type"), true);
                var to = register.HasAttribute("mapTo") ? Type.GetType(register.GetAttribute("mapTo"), true) : from;
                container.RegisterType(from, to, null, null);
            }
        }
    }

    public static class UnityContainerExtensions
    {
        public static IUnityContainer LoadConfiguration(this IUnityContainer container)
        {
            var section = (UnityConfigurationSection)ConfigurationManager.GetSection(UnityConfigurationSection.SectionName);
            if (section == null)
                throw new ConfigurationErrorsException("The configuration has no \"unity\" section.");
            section.Configure(container);
            return container;
        }
    }
}
