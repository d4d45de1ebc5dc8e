/*
 * Builds one request envelope holding three ordered service transactions for a new card account,
 * posts it to the configured URL and parses the reply into a CBRequestResponse. Every overload
 * leads into the FCConfig version. A file path is read only when the file exists, and a null
 * config keeps the Config the processor already holds, which starts as FCConfig.DefaultConfig.
 * XmlRequest is replaced on every call. XmlResponse is replaced only when a reply body arrives, so
 * after a failed send it can still hold an earlier reply.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Sollavo.Taxes.BankProducts.WELSAVO.Proxy;

namespace Sollavo.Taxes.BankProducts.WELSAVO
{
	public class FCProcessor : IFCProcessor
    {
	    /// <summary>
	    /// Starts from the default config, so BuildAndSendRequest(account) works with no file or
	    /// config supplied.
	    /// </summary>
	    public FCProcessor()
        {
            this.Config = FCConfig.DefaultConfig;
            this.XmlRequest = null;
            this.XmlResponse = null;
            this.FinConnectExtensions = new FCExtensions();
        }
	    
        #region Properties

        public XDocument XmlRequest { get; private set; }

        public XDocument XmlResponse { get; private set; }

        public FCExtensions FinConnectExtensions { get; private set; }
        
        public FCConfig Config { get; private set; }
        
        #endregion

        public CBRequestResponse BuildAndSendRequest(ICBNewAccount account)
        {
            // An empty path fails File.Exists, so this overload runs with the current Config.
            return BuildAndSendRequest(account, string.Empty);
        }
        
        public CBRequestResponse BuildAndSendRequest(ICBNewAccount account, string configFileNamePath)
        {
            FCConfig config = null;
            // A missing file leaves config null, and the call continues with the existing Config
            // instead of throwing.
            if (File.Exists(configFileNamePath))
            {
                config = FCConfig.ReadFromFile(configFileNamePath);
            }
            return BuildAndSendRequest(account, config);
		}

        public CBRequestResponse BuildAndSendRequest(ICBNewAccount account, FCConfig config)
        {
            if (account == null) {throw new ArgumentNullException("account");}
            // A supplied config replaces Config for this call and for all later calls on this
            // instance. Its empty string properties are then filled from the defaults.
            if (config != null)
	        {
	            this.Config = config;
                VerifyConfig();
	        }
            
            // This object is returned unchanged when no reply body arrives, so callers then see
            // its initial state.
            var cbRequestResponse = new CBRequestResponse();
            
            // The envelope version is fixed at 1.0, and each call gets a fresh batch UUID. Each of
            // the three transactions below also gets its own UUID.
            var mvtnSvcReqParams = new MvtnSvcReqParams("1.0", Guid.NewGuid().ToString());
            var prcsParms = new PrcsParmsParams(Config.SrcID, Config.TestInd);
            var securityParams = new SecurityParams(Config.UserID, Config.Pwd);

            // Account number generation request transaction
            var svcParms1 = new SvcParmsParams("CB", CBAcctNbrGen.Id, CBAcctNbrGen.SchemaVersion, Guid.NewGuid().ToString(), Config.RoutingID);
            // Order 1 is the account number generation transaction. The same securityParams
            // instance is shared by all three transactions.
            var cbAcctNbrGenParams = new SvcReqSvc(svcParms1, securityParams, 1, FCXmlRequestBuilder.BuildAcctNbrGenElement(svcParms1, securityParams));

            // Add MBPass request transaction; this command is required in tandem with CBNewCrdAcc 
            var svcParms2 = new SvcParmsParams("MB", MBPass.Id, MBPass.SchemaVersion, Guid.NewGuid().ToString(), Config.RoutingID);
            // Order 2 sits between account number generation and the new card transaction.
            var mbPassParams = new SvcReqSvc(svcParms2, securityParams, 2, FCXmlRequestBuilder.BuildMbPassElement(svcParms2, securityParams));

            // New Card Request Transaction
            var svcParms3 = new SvcParmsParams("CB", CBNewCrdAcct.Id, CBNewCrdAcct.SchemaVersion, Guid.NewGuid().ToString(), Config.RoutingID);
            // Order 3 is the only transaction that carries the caller's account data.
            var cbNewCrdAcctParams = new SvcReqSvc(svcParms3, securityParams, 3, FCXmlRequestBuilder.BuildNewCardAcctElement(svcParms3, securityParams, account));

            // Order the transactions in ascending order according to which must Occur First
	        var requestTransactions = new Dictionary<int, SvcReqSvc>
	                                           {
	                                               {cbAcctNbrGenParams.Order, cbAcctNbrGenParams},
                                                   {mbPassParams.Order, mbPassParams},
	                                               {cbNewCrdAcctParams.Order, cbNewCrdAcctParams}
	                                           };

            // The dictionary above is keyed by Order, 1 to 3. Two transactions with the same Order
            // would make its initializer throw ArgumentException, so each order must stay
            // distinct.
            XmlRequest = FCXmlRequestBuilder.BuildXmlRequest(mvtnSvcReqParams, prcsParms, requestTransactions);

            var dataRequest = new FCRequestTransmitter();
            // An empty BaseUrl still throws ArgumentNullException. Transport failures are
            // swallowed inside Send, which leaves XmlRequestResponse empty and skips the parsing
            // below.
            dataRequest.Send(Config.BaseUrl, XmlRequest.ToString());
            
            if (!string.IsNullOrEmpty(dataRequest.XmlRequestResponse))
            {
                // XDocument.Parse throws on a body that is not XML, and that exception is not
                // caught here.
                XmlResponse = XDocument.Parse(dataRequest.XmlRequestResponse);
                cbRequestResponse.ProcessResponseXml(XmlResponse);
            }            

            return cbRequestResponse;
        }

        
        #region Helpers
        private void VerifyConfig()
        {

            // This is the same fill-from-defaults pass as FCConfigReader's, except that a null
            // property is skipped rather than compared.
            foreach (var prop in Config.GetType().GetProperties())
            {
                var propName = prop.Name;
                var val = prop.GetValue(Config, null);
                
                if (val != null && val.Equals(string.Empty))
                {
                    bool MatchName(PropertyInfo property)
                    {
                        return propName.Equals(property.Name, StringComparison.CurrentCultureIgnoreCase);
                    }

                    // Matches default properties by name, ignoring case, and copies the matched
                    // default value onto Config.
                    foreach (var o in FCConfig.DefaultConfig.GetType().GetProperties().Where((MatchName)).Select(prop2 => prop2.GetValue(FCConfig.DefaultConfig, null)))
                    {
                        prop.SetValue(Config, o, null);
                    }
                }
            }
        }
        #endregion
    }
}
