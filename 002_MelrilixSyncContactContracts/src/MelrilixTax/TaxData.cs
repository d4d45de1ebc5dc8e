/*
 * Holds one tax-return record for protobuf-net serialization and builds it from an XML element:
 * Tfn and TaxYear attributes plus status and date child elements.
 */
using System;
using Melrilix.Sync.ContactContracts.Paperbuster;
using ProtoBuf;
using System.Xml.XPath;

namespace Melrilix.Sync.ContactContracts.MelrilixTax
{
    [ProtoContract]
    public class TaxData
    {
        /// <summary>
        /// Tag numbers identify members on the wire, so changing one breaks decoding of data
        /// already serialized.
        /// </summary>
        [ProtoMember(1)]
        public string TaxNumber { get; set; }

        [ProtoMember(2)]
        public int TaxYear { get; set; }

        [ProtoMember(3)]
        public DateTime? ReturnDueDate { get; set; }

        [ProtoMember(4)]
        public DateTime? ValidatedDate { get; set; }

        [ProtoMember(5)]
        public DateTime? LodgmentDate { get; set; }

        [ProtoMember(6)]
        public DateTime? AssessmentDate { get; set; }

        [ProtoMember(7)]
        public string Status { get; set; }

        public static TaxData FromXml(XPathNavigator nav)
        {
            // A null navigator gives an empty record with TaxYear 0 instead of throwing.
            if (nav == null)
            {
                return new TaxData();
            }

            var td = new TaxData();

            td.TaxNumber = nav.GetAttribute("Tfn", string.Empty);
            // A missing attribute reads as an empty string, which int.Parse rejects with
            // FormatException, so TaxYear must be present.
            td.TaxYear = int.Parse(nav.GetAttribute("TaxYear", string.Empty));

            td.Status = nav.SelectSingleNode("ReturnStatus").GetString();
            td.ReturnDueDate = nav.SelectSingleNode("ReturnDueDate").GetDateTime();
            td.ValidatedDate = nav.SelectSingleNode("ValidatedDate").GetDateTime();
            td.LodgmentDate = nav.SelectSingleNode("LodgmentDate").GetDateTime();
            td.AssessmentDate = nav.SelectSingleNode("AssessmentDate").GetDateTime();

            return td;
        }
    }
}
