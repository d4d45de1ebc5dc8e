/*
 * A FirmContact subtype that adds no fields, so its XML hooks write and read nothing. Protobuf tag
 * 50 marks FirmContactCompany instances on the wire.
 */
using System.Xml;
using System.Xml.XPath;

namespace Melrilix.Sync.ContactContracts.Paperbuster
{
    [global::ProtoBuf.ProtoContract]
    [global::ProtoBuf.ProtoInclude(50, typeof(FirmContactCompany))]
    public class FirmContact : Melrilix.Sync.ContactContracts.FirmContact
    {
        protected override void PropertiesFromXml(System.Xml.XPath.XPathNavigator nav)
        {
        }

        protected override void PropertiesToXml(System.Xml.XmlWriter writer)
        {
        }
    }
}
