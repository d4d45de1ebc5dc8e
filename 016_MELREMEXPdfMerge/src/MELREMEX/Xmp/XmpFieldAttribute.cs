using System;
using System.Xml;
using System.Globalization;

namespace MELREMEX.Xmp
{
    /// <summary>
    /// Class for making render (use Xmp schemes)
    /// </summary>
    public class XmpFieldAttribute : XmpAttribute
    {
        /// <summary>
        /// Field node name used to build and system memory image
        /// </summary>
        protected string Name { get; set; }

        /// <summary>
        /// Empty constructor
        /// </summary>
        public XmpFieldAttribute() { }

        /// <summary>
        /// Base constructor
        /// </summary>
        /// <param name="OverrideName">Overrides the name of field wanted in a memory image</param>
        public XmpFieldAttribute(string OverrideName)
        {
            Name = OverrideName;
        }

        #region Base XMP Attribute members
        /// <summary>
        /// Makes the memory image of an annotation
        /// </summary>
        /// <param name="nod">Parent node</param>
        /// <param name="xmlns">xml schemes</param>
        /// <param name="name">field name</param>
        /// <param name="value">value of associated to the field</param>
        public override void Write(XmlNode nod, XmlNamespaceManager xmlns, string name, object value)
        {
            // The first call caches the field name in Name, and later calls on the same attribute
            // instance reuse it even if a different name is passed.
            if (Name == null)
                Name = name; //Recovers the name of the field
            XmlNode Node;
            // A null name writes the value straight into nod instead of a new child element.
            if (name == null)
                //If there is no name, do not generate a new node
                Node = nod;
            else
                //Makes a new node
                Node = nod.OwnerDocument.CreateElement("melremex", Name, xmlns.LookupNamespace("melremex"));
            //Serialize the value correctly depending of their type
            if (value is double || value is float || value is decimal)
                Node.InnerText = Convert.ToDecimal(value).ToString(CultureInfo.InvariantCulture);
            else if (value is byte || value is short || value is int || value is long)
                Node.InnerText = Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture);
            else if (value is ushort || value is uint || value is ulong)
                Node.InnerText = Convert.ToUInt64(value).ToString(CultureInfo.InvariantCulture);
            else if (value is DateTime)     //XMP needs UTC dates in a concrete format
                Node.InnerText = ((DateTime)value).ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
            else
                Node.InnerText = value.ToString();
            if (Node != nod)
                nod.AppendChild(Node);
        }
        #endregion

    }

}
