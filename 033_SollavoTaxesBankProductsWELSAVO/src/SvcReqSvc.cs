/*
 * Builds the parts of a service request for MEF composition. SvcReqSvc bundles an order number,
 * service parameters, security credentials and an XML message payload. Its properties are set only
 * in its constructors, so callers outside the class can read them but cannot change them.
 * SvcParmsParams carries the service identifiers and is exported as ISvcParams under three
 * SvcTarget metadata values. SvcReqSvcExt holds message text that can be changed freely.
 */
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Sollavo.Taxes.BankProducts.WELSAVO
{
    [System.ComponentModel.Composition.Export(typeof(ISvcReqSvc))]
    public class SvcReqSvc : ISvcReqSvc
    {
        /// <summary>
        /// Creates its own SvcParmsParams and SecurityParams from the raw strings, unlike the other
        /// constructor, which uses objects supplied by the caller.
        /// </summary>
        public SvcReqSvc(string appId, string svcId, string svcVer, string requestId, string routingId, string securityUsrId, string securityPwd, int order, XElement msgData)
        {
            this.Order = order;
            this.SvcParmsData = new SvcParmsParams(appId, svcId, svcVer, requestId, routingId);
            this.SecurityData = new SecurityParams(securityUsrId, securityPwd);
            this.MsgData = msgData;
        }

        /// <summary>
        /// Stores the given objects as they are, with no null checks, so they are shared with the
        /// caller rather than rebuilt.
        /// </summary>
        public SvcReqSvc(SvcParmsParams svcParams, SecurityParams securityParams, int order, XElement msgData)
        {
            this.Order = order;
            this.SvcParmsData = svcParams;
            this.SecurityData = securityParams;
            this.MsgData = msgData;
        }

        /// <summary>
        /// Returns the same value as the Order property.
        /// </summary>
        public int GetOrder()
        {
            return this.Order;
        }

        public int Order { get; private set; }
        public SvcParmsParams SvcParmsData { get; private set; }
        public SecurityParams SecurityData { get; private set; }
        public XElement MsgData { get; private set; }


    }

    [System.ComponentModel.Composition.Export(typeof(SvcReqSvcExt))]
    public class SvcReqSvcExt
    {
        public string MsgDataElementText { get; set; }
    }

    /// <summary>
    /// Because IsMultiple is true, MEF gathers the three SvcTarget values into one array for this
    /// single export. An import that filters on CBNewCrdAcct, CBAcctNbrGen or MBPass therefore
    /// resolves to this class.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(ISvcParams))]
    [System.ComponentModel.Composition.ExportMetadataAttribute("SvcTarget", "CBNewCrdAcct", IsMultiple = true)]
    [System.ComponentModel.Composition.ExportMetadataAttribute("SvcTarget", "CBAcctNbrGen", IsMultiple = true)]
    [System.ComponentModel.Composition.ExportMetadataAttribute("SvcTarget", "MBPass", IsMultiple = true)]
    public class SvcParmsParams : ISvcParams
    {
        public SvcParmsParams(string applID, string svcID, string svcVer, string requestUUID, string routingID)
        {
            // Not saving serviceTarget because ISvcParams will be imported based on ServiceTarget
            // ISvcParams will never have to know the service target upon import.  Only
            // SvcReqSvcResolver will need the service target, which it will have.
            this.ApplID = applID;
            this.SvcID = svcID;
            this.SvcVer = svcVer;
            // The requestUUID parameter is exposed under the name RqstUUID.
            this.RqstUUID = requestUUID;
            this.RoutingID = routingID;
        }

        public string ApplID { get; private set; }
        public string SvcID { get; private set; }
        public string SvcVer { get; private set; }
        public string RqstUUID { get; private set; }
        public string RoutingID { get; private set; }
    }


}
