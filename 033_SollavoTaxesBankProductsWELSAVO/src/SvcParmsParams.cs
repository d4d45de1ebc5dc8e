/*
 * Immutable service parameters for one transaction, exported as ISvcParams. FCProcessor creates
 * one per transaction from the application id, service id, schema version, a fresh UUID and the
 * configured routing id, in that constructor order. The arguments are stored without any checks.
 */
using System.ComponentModel.Composition;

namespace Sollavo.Taxes.BankProducts.WELSAVO
{
    [Export(typeof(ISvcParams))]
    public class SvcParmsParams : ISvcParams
    {
        public SvcParmsParams(string applId, string svcId, string svcVer, string rqstUuid, string routingId)
        {
            this.ApplID = applId;
            this.SvcID = svcId;
            this.SvcVer = svcVer;
            this.RqstUUID = rqstUuid;
            this.RoutingID = routingId;
        }


        #region ISvcReqSvc Members

        public string ApplID { get; private set; }

        public string SvcID { get; private set; }

        public string SvcVer { get; private set; }

        public string RqstUUID { get; private set; }

        public string RoutingID { get; private set; }

        #endregion
    }
}
