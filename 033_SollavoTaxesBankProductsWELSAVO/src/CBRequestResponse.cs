/*
 * Interprets a service response for a new card account request and builds the serialized XML for
 * such a request. CBRequestResponse deserializes the response document into the proxy MtvnSvcRes
 * graph. It derives three status codes and an account number from that graph, and gathers
 * application messages into an error collection exposed through the COM-visible interface.
 * FCNewCardAcctRequestBuilder copies same-named properties from any caller object onto a
 * CBNewCrdAcctReqData and serializes it to a memory stream. FCExtensions only sets up a MEF
 * composition container over the executing assembly.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.ComponentModel.Composition.Hosting;
using Sollavo.Taxes.BankProducts.WELSAVO.Proxy;

namespace Sollavo.Taxes.BankProducts.WELSAVO
{
    [ComVisible(true)]
    [Guid("BA3BD160-60E2-480B-9683-308256AE4598")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CBRequestResponse : ICBRequestResponse
    {

        /// <summary>
        /// Created once per instance and never cleared, so every ProcessResponseXml call on the
        /// same object appends to the errors it already holds.
        /// </summary>
        private readonly CBResponseErrors cbResponseErrors;

        public CBRequestResponse()
        {
            this.cbResponseErrors = new CBResponseErrors();

            // MB_UNSENT marks an object whose response has not been processed; it survives only if
            // ProcessResponseXml is never called or is given null.
            this.EnvelopeStatus = ReturnCode.MB_UNSENT;
            this.SvcStatus = ReturnCode.MB_UNSENT;
            this.MsgStatus = ReturnCode.MB_UNSENT;
            this.DDAAccountNumber = String.Empty;
        }

        #region ICBRequestResponse Implementation

        public ReturnCode EnvelopeStatus { get; private set; }

        public ReturnCode SvcStatus { get; private set; }

        public ReturnCode MsgStatus { get; private set; }

        public string DDAAccountNumber { get; private set; }

        public IResponseErrorCollection Errors { get { return cbResponseErrors; } }

        public void ProcessResponseXml(XDocument responseXml)
        {
            if (responseXml == null) return;

            XNamespace ns = "mtvnCWSvcRes";

            // Set to Error before testing
            this.EnvelopeStatus = ReturnCode.MB_ERROR;
            this.SvcStatus = ReturnCode.MB_ERROR;
            this.MsgStatus = ReturnCode.MB_ERROR;

            // A document whose root is not MtvnSvcRes in the mtvnCWSvcRes namespace returns here
            // with all three statuses left at MB_ERROR and no error entry added.
            var mtvnSvcResElem = responseXml.Element(ns + "MtvnSvcRes");
            if (mtvnSvcResElem == null) return;

            // Get the Credit Card Account Number First
            XmlSerializer x = new XmlSerializer(typeof(MtvnSvcRes));
            using (MemoryStream stream = new MemoryStream())
            {
                // XmlSerializer reads from a stream, so the XDocument is written into memory and
                // rewound to position 0; without the Seek, Deserialize would start at the end and
                // fail.
                responseXml.Save(stream);
                stream.Seek(0, SeekOrigin.Begin);
                var svcRes = (MtvnSvcRes)x.Deserialize(stream);

                // Only an envelope ErrCde of exactly "0" counts as success; any other text, such
                // as "00" or "-1", adds one generic CommunicationError entry instead.
                if (svcRes.ErrCde.Equals(0.ToString(CultureInfo.InvariantCulture)))
                    this.EnvelopeStatus = ReturnCode.MB_SUCCESS;
                else
                {
                    this.cbResponseErrors.Add(CBResponseError.Create(String.Empty, "CommunicationError",
                                                                     "There was a communication or system error.",
                                                                     String.Empty, String.Empty));
                }

                // Each CBNewCrdAcct service's MsgData.Item is cast to the new-account result type,
                // so an Item of any other type throws InvalidCastException here.
                var newCrdAccts = svcRes.Svc.Where(svc => svc.SvcParms.SvcID.Equals("CBNewCrdAcct")).Select(
                    svc => ((MtvnSvcResSvcMsgDataCBNewCrdAcctResData) svc.MsgData.Item)).ToList();

                // A later account with a non-empty E130035 overwrites an earlier one: with values
                // "", "A", "B" in that order, DDAAccountNumber ends as "B".
                foreach (var crdAcct in newCrdAccts)
                {
                    if (!String.IsNullOrEmpty(crdAcct.E130035))
                    {
                        this.DDAAccountNumber = crdAcct.E130035;
                    }
                }

                // Service and message status both become success only when some account number was
                // found; otherwise they stay MB_ERROR even if the envelope succeeded.
                if (!this.DDAAccountNumber.Equals(String.Empty))
                {
                    this.SvcStatus = ReturnCode.MB_SUCCESS;
                    this.MsgStatus = ReturnCode.MB_SUCCESS;
                }


                foreach (var svc in svcRes.Svc)
                {
                    // Only services whose ErrCde is "-1" are searched for application messages,
                    // and only for the three service IDs below; other codes or IDs add nothing.
                    if (svc.ErrCde.Equals((-1).ToString()))
                    {
                        if (svc.SvcParms.SvcID.Equals("CBAcctNbrGen"))
                        {
                            var acctNbrGenRes = (MtvnSvcResSvcMsgDataCBAcctNbrGenResData) svc.MsgData.Item;
                            if (acctNbrGenRes.ApplMsgLst != null &&
                                acctNbrGenRes.ApplMsgLst.Any())
                            {
                                foreach (var applMsg in acctNbrGenRes.ApplMsgLst)
                                {
                                    // Message fields map in order to the application id, number,
                                    // text, error indicator and element tag of the new error
                                    // entry.
                                    this.cbResponseErrors.Add(CBResponseError.Create(applMsg.ApplMsgApplId,
                                                                                     applMsg.ApplMsgNbr,
                                                                                     applMsg.ApplMsgTxt,
                                                                                     applMsg.ApplMsgErrInd,
                                                                                     applMsg.ApplMsgFld));
                                }
                            }
                        }
                        else if (svc.SvcParms.SvcID.Equals("MBPass"))
                        {
                            var mbPassRes = (MtvnSvcResSvcMsgDataMBPassResData) svc.MsgData.Item;
                            if (mbPassRes.ApplMsgLst != null &&
                                mbPassRes.ApplMsgLst.Any())
                            {
                                foreach (var applMsg in mbPassRes.ApplMsgLst)
                                {
                                    this.cbResponseErrors.Add(CBResponseError.Create(applMsg.ApplMsgApplId,
                                                                                     applMsg.ApplMsgNbr,
                                                                                     applMsg.ApplMsgTxt,
                                                                                     applMsg.ApplMsgErrInd,
                                                                                     applMsg.ApplMsgFld));
                                }
                            }
                        }
                        else if (svc.SvcParms.SvcID.Equals("CBNewCrdAcct"))
                        {
                            var newCrdAcctRes = (MtvnSvcResSvcMsgDataCBNewCrdAcctResData) svc.MsgData.Item;
                            if (newCrdAcctRes.ApplMsgLst != null &&
                                newCrdAcctRes.ApplMsgLst.Any())
                            {
                                foreach (var applMsg in newCrdAcctRes.ApplMsgLst)
                                {
                                    this.cbResponseErrors.Add(CBResponseError.Create(applMsg.ApplMsgApplId,
                                                                                     applMsg.ApplMsgNbr,
                                                                                     applMsg.ApplMsgTxt,
                                                                                     applMsg.ApplMsgErrInd,
                                                                                     applMsg.ApplMsgFld));
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// Builds a MEF composition container whose parts are discovered from the executing assembly
    /// alone, through an aggregate catalog holding that single assembly catalog.
    /// </summary>
    public class FCExtensions
    {
        public FCExtensions()
        {

            var assemblyCatalog = new AssemblyCatalog(System.Reflection.Assembly.GetExecutingAssembly());
            var aggregateCatalog = new AggregateCatalog();
            aggregateCatalog.Catalogs.Add(assemblyCatalog);
            Container = new CompositionContainer(aggregateCatalog);
        }

        public CompositionContainer Container { get; private set; }
    }
    internal sealed class FCNewCardAcctRequestBuilder
    {
        /// <summary>
        /// Creates a fresh CBNewCrdAcctReqData, fills it from the caller's object by property name,
        /// and serializes it as UTF-8 without a byte-order mark. The returned MemoryStream is not
        /// rewound, so its Position sits after the XML and a reader must seek to 0 first.
        /// </summary>
        public Stream BuildNewCardRequest(object newCrdAcctReqData)
        {
            object obj = Activator.CreateInstance(typeof (CBNewCrdAcctReqData));

            PopulateXmlFromSource(newCrdAcctReqData, ref obj);

            XmlSerializer x = new XmlSerializer(typeof(CBNewCrdAcctReqData));

            var ms = new MemoryStream();
            var xms = new XmlTextWriter(ms, new UTF8Encoding(false));

            x.Serialize(xms, obj);

            return ms;
        }

        private static void PopulateXmlFromSource(object source, ref object xml)
        {
            var sourceProperties = source.GetType().GetProperties();
            var destProperties = xml.GetType().GetProperties();

            foreach (var destinationProperty in destProperties)
            {
                // Names match ignoring case, so a source property srcid fills destination SrcID;
                // two source properties differing only by case make SingleOrDefault throw
                // InvalidOperationException.
                var sourceProperty = sourceProperties.SingleOrDefault(p => p.Name.Equals(destinationProperty.Name, StringComparison.OrdinalIgnoreCase));

                if (sourceProperty != null)
                {
                    var value = sourceProperty.GetValue(source, null);
                    // Null source values are skipped, leaving the destination's own default; a
                    // destination property with no counterpart is also left untouched, and source
                    // properties with no destination are ignored.
                    if (value != null)
                    {
                        destinationProperty.SetValue(xml, value, null);
                    }
                }
            }
        }
    }
}
