namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
    {
    /// <summary>
    /// Envelope parameters: the schema version and one batch id shared by all steps in a request.
    /// </summary>
    public class MvtnSvcReqParams
        {
        public MvtnSvcReqParams(string svcVersion, string uuid)
            {
            this.SvcVersion = svcVersion;
            this.RqstBatchUUID = uuid;
            }

        #region Properties

        /// <summary>
        /// Specifies the version of the MELRILIXFinancialConnect schema/service to use.  Indicates the schame version to be used for validation, as a cotrol sum, and to unserstand the protocol expected.
        /// </summary>
        public string SvcVersion { get; private set; }

        /// <summary>
        /// Unique ID for the request envelope. Assigned by the oragizaiton initiating the  request.  This field can be used to match the request and response, prevent duplicate handling, and to log the activities.
        /// </summary>
        public string RqstBatchUUID { get; private set; }

        #endregion

        }
    }
