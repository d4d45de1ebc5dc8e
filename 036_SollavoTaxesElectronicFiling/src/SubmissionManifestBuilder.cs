/*
 * Builds the manifest XML for one submission. BuildSubmissionManifest is the entry point: an
 * IEfile goes through ManifestType to pick the target type, then CopyToManifest fills a new
 * instance of it, and the result is serialized into a MemoryStream that is returned rewound.
 * RemoveElementsFromManifest works separately, on an already loaded XmlDocument. No state is kept
 * between calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Sollavo.Taxes.ElectronicFiling.Proxy;

namespace Sollavo.Taxes.ElectronicFiling
{
    /// <summary>
    /// Serializes the submission manifest of an agency. An efile is first copied, property by
    /// property of the same name, into the agency's manifest type (US: IRSSubmissionManifest, CA:
    /// CA-SubmissionManifest, CABUS: the CA business one, other states: StateSubmissionManifest);
    /// any other object is taken as the manifest itself.
    /// </summary>
    public class SubmissionManifestBuilder
    {
        public Stream BuildSubmissionManifest(string agencyId, object efile)
        {
            if (efile == null)
            {
                throw new ArgumentNullException("efile");
            }

            var manifest = efile is IEfile ? CopyToManifest(efile, ManifestType(agencyId)) : efile;
            var namespaces = new XmlSerializerNamespaces();
            // The root namespace becomes the default namespace, so elements carry no prefix; a
            // type without XmlRoot gets the empty namespace.
            var root = (XmlRootAttribute)Attribute.GetCustomAttribute(manifest.GetType(), typeof(XmlRootAttribute));
            namespaces.Add(String.Empty, root != null ? root.Namespace : String.Empty);
            var stream = new MemoryStream();
            // No byte-order mark is written. CloseOutput false keeps the MemoryStream open after
            // the writer is disposed, so it can still be returned.
            using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true, CloseOutput = false }))
            {
                new XmlSerializer(manifest.GetType()).Serialize(writer, manifest, namespaces);
            }

            // The caller reads from the start and owns the stream.
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Removes every element whose name is one of the given names.
        /// </summary>
        public static void RemoveElementsFromManifest(XmlDocument manifest, string[] elementNames)
        {
            foreach (var elementName in elementNames)
            {
                // The matches are copied to a list first, so removing nodes doesn't change the
                // list being walked. Matching on local-name ignores namespace prefixes.
                foreach (var element in manifest.SelectNodes("//*[local-name()='" + elementName + "']").Cast<XmlNode>().ToList())
                {
                    element.ParentNode.RemoveChild(element);
                }
            }
        }

        private static Type ManifestType(string agencyId)
        {
            // The federal check runs first. Agency ids are compared without case, and a null id
            // falls through to StateSubmissionManifest.
            if (new PackageTypeUtils().IsFederalAgency(agencyId))
            {
                return typeof(IRSSubmissionManifest);
            }

            switch ((agencyId ?? String.Empty).ToUpperInvariant())
            {
                case "CA":
                    return typeof(CASubmissionManifestType);
                case "CABUS":
                    return typeof(Proxy.CABusiness.CASubmissionManifestType);
                default:
                    return typeof(StateSubmissionManifest);
            }
        }

        /// <summary>
        /// Names match without regard to case; a copied value also sets its xxxSpecified flag.
        /// </summary>
        private static object CopyToManifest(object efile, Type manifestType)
        {
            var manifest = Activator.CreateInstance(manifestType);
            var sourceProperties = efile.GetType().GetProperties();
            var manifestProperties = manifestType.GetProperties();
            foreach (var manifestProperty in manifestProperties.Where(p => p.CanWrite))
            {
                // Only readable, non-indexed properties are candidates, and the first match wins.
                var sourceProperty = sourceProperties.FirstOrDefault(p => p.CanRead && p.GetIndexParameters().Length == 0 &&
                    p.Name.Equals(manifestProperty.Name, StringComparison.OrdinalIgnoreCase));
                // IsAssignableFrom does no numeric widening, so an int source is skipped for a
                // long manifest property.
                if (sourceProperty == null || !manifestProperty.PropertyType.IsAssignableFrom(sourceProperty.PropertyType))
                {
                    continue;
                }

                var value = sourceProperty.GetValue(efile, null);
                // A null value is skipped, so the manifest default stays and its Specified flag
                // stays false.
                if (value == null)
                {
                    continue;
                }

                manifestProperty.SetValue(manifest, value, null);
                // The flag name matches with case, so copying TaxYear sets TaxYearSpecified to
                // true.
                var specifiedProperty = manifestProperties.FirstOrDefault(p => p.Name == manifestProperty.Name + "Specified");
                if (specifiedProperty != null)
                {
                    specifiedProperty.SetValue(manifest, true, null);
                }
            }

            return manifest;
        }
    }
}
