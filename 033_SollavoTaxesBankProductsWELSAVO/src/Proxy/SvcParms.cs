/*
 * Static constants for one service parameter set: application id, service id, schema version and
 * routing id. The service id and version match those in CBAcctNbrGen.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
    {
    [Serializable]
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true, Namespace = "mtvnCWSvcReq")]
    [XmlRoot(Namespace = "mtvnCWSvcReq", IsNullable = false)]
    public static class SvcParms
        {
        #region Private Members
        private const string applID = "CB";
        private const string svcID = "CBAcctNbrGen";
        private const string svcVer = "1.0";
        /// <summary>
        /// This routing id is fixed here. FCProcessor takes its routing id from Config.RoutingID,
        /// so changing this value does not affect its requests.
        /// </summary>
        private const string routingID = "G1R";
        #endregion

        #region Public Properties

        public static string ApplID
            {
            get
                {
                return applID;
                }
            }

        public static string SvcID
            {
            get
                {
                return svcID;
                }
            }

        public static string SvcVer
            {
            get
                {
                return svcVer;
                }
            }

        public static string RoutingID
            {
            get
                {
                return routingID;
                }
            }
        #endregion
        }
    }
