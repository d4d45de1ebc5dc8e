using System;
using System.Xml;

namespace MELREMEX.Xmp
{
    /// <summary>
    /// Base of the attributes that render a field into an XMP memory image
    /// </summary>
    public abstract class XmpAttribute : Attribute
    {
        /// <summary>
        /// Makes the memory image of an annotation
        /// </summary>
        /// <param name="nod">Parent node</param>
        /// <param name="xmlns">xml schemes</param>
        /// <param name="name">field name</param>
        /// <param name="value">value of associated to the field</param>
        public abstract void Write(XmlNode nod, XmlNamespaceManager xmlns, string name, object value);
    }
}
