namespace System.Xml.Linq
{
    // Interface to adapt existing serialized objects to IXElement serialization.
    public interface IXElementSerializable
    {
        XElement ToXElement(string elementName);
		/// <summary>
		/// Overload without a name, presumably using a default element name.
		/// </summary>
		XElement ToXElement();
        void LoadFromXElement(XElement element);
    }
}
