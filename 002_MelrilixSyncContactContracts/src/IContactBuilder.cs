/*
 * Contract for contacts with an Id that write and read themselves as XML.
 */
using System.Xml;
using System.Xml.XPath;

namespace Melrilix.Sync.ContactContracts
{
    public interface IContactBuilder
    {
        int Id { get; set; }

        void ToXml(XmlWriter writer);
        void FromXml(XPathNavigator nav);
    }
}
