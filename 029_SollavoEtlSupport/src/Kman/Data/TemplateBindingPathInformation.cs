/*
 * Describes one template path binding and combines its namespace id with TemplatePathKey into a
 * PathKey.
 */
using Sollavo.Etl.Support.Kman.Data;

namespace Sollavo.Etl.Support.Kman.Data
{
    public class TemplateBindingPathInformation
    {
        public int TemplatePathKey { get; set; }
        public NamespaceInfo Namespace { get; set; }

        public string Path { get; set; }
        public string ModuleName { get; set; }
        public bool LeafIsAttribute { get; set; } // this Leaf in Path is an attribute?

        /// <summary>
        /// Throws if Namespace is unset, and Key depends on this.
        /// </summary>
        public int NamespaceId { get { return Namespace.Id; } }
        public PathKey Key
        {
            get
            {
                return new PathKey(NamespaceId, TemplatePathKey);
            }
        }
    }
}
