using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Sollavo.Taxes.BankProducts.WELSAVO.Proxy;
using static Sollavo.Taxes.BankProducts.WELSAVO.Proxy.Security;

namespace Sollavo.Taxes.BankProducts.WELSAVO
{
	/// <summary>
	/// Implements a builder to create the XML requests for the Connectware web services.
	/// </summary>
	public class FCXmlRequestBuilder
	{
		private const string CbSvcParamId = "CB";
		private const string MbPassSvcParamId = "MB";
		private static readonly XNamespace mtvnSvcReqXmlns = "mtvnCWSvcReq";
		private static readonly XNamespace mtvnCBAcctNbrGenReqXmlns = "mtvnCWCBAcctNbrGenReqData";
		private static readonly XNamespace mtvnMBPassReqData = "mtvnCWMBPassReqData";

		/// <summary>
		/// Builds the XML request that can be used to call a Connectware service.
		/// </summary>
		/// <param name="mvtnSvcReqParams">The operation's parameters.</param>
		/// <param name="prcsParams">The process parameters that control how the operation is performed.</param>
		/// <param name="svcElements">The the Connectware service elements to include.</param>
		/// <returns></returns>
		public static XDocument BuildXmlRequest(MvtnSvcReqParams mvtnSvcReqParams, PrcsParmsParams prcsParams, Dictionary<int, SvcReqSvc> svcElements)
		{
			// Dictionary order is not defined, so the keys are sorted to fix the order of the Svc
			// elements in the request; a lower key always comes earlier. Only MsgData is taken
			// from each entry.
			return BuildXmlRequest
			(
				mvtnSvcReqParams,
				prcsParams,
				svcElements
					.OrderBy(e => e.Key)
					.Select(e => e.Value.MsgData)
					.ToList()
			);
		}

		/// <summary>
		/// Builds the XML request that can be used to call a Connectware service.
		/// </summary>
		/// <param name="mvtnSvcReqParams">The operation's parameters.</param>
		/// <param name="prcsParams">The process parameters that control how the operation is performed.</param>
		/// <param name="svcElements">The Connectware service elements to include.</param>
		/// <returns></returns>
		public static XDocument BuildXmlRequest(MvtnSvcReqParams mvtnSvcReqParams, PrcsParmsParams prcsParams, List<XElement> svcElements)
		{
			// The svcElements are appended after PrcsParms in list order, and no null check is
			// made on any argument.
			return new XDocument
			(
				new XDeclaration("1.0", Encoding.UTF8.HeaderName, string.Empty),
				new XElement
				(
					mtvnSvcReqXmlns + "MtvnSvcReq",
					new XElement(mtvnSvcReqXmlns + "MtvnSvcVer", mvtnSvcReqParams.MtvnSvcVer),
					new XElement(mtvnSvcReqXmlns + "MsgUUID", mvtnSvcReqParams.MsgUUID),
					new XElement
					(
						mtvnSvcReqXmlns + "PrcsParms",
						new XElement(mtvnSvcReqXmlns + "SrcID", prcsParams.SrcID),
						new XElement(mtvnSvcReqXmlns + "TestInd", prcsParams.TestInd),
						new XElement
						(
							mtvnSvcReqXmlns + "PrcsRule",
							new XElement(mtvnSvcReqXmlns + "PrcsAsTranStpOnFrstErr")
						)
					),

					svcElements.Select(e => e)
				)
			);
		}

		/// <summary>
		/// Builds the XML request for a CBNewAcctData element.
		/// </summary>
		/// <param name="mvtnSvcReqParams">The mvtn service req parameters.</param>
		/// <param name="prcsParams">The PRCS parameters.</param>
		/// <param name="accountData">The account data.</param>
		/// <returns></returns>
		public static XDocument BuildXmlRequest(MvtnSvcReqParams mvtnSvcReqParams, PrcsParmsParams prcsParams, ICBNewAccount accountData)
		{
			// The credentials come from BasicAuth, so every call through this overload uses the
			// same user ID and password.
			var securityParams = new SecurityParams(BasicAuth.UsrID, BasicAuth.Pwd);

			return BuildXmlRequest(mvtnSvcReqParams, prcsParams, securityParams, accountData);
		}

		/// <summary>
		/// Builds the XML request for a CBNewAcctData element.
		/// </summary>
		/// <param name="mvtnSvcReqParams">The mvtn service req parameters.</param>
		/// <param name="prcsParams">The PRCS parameters.</param>
		/// <param name="securityParams">The security parameters.</param>
		/// <param name="accountData">The account data.</param>
		/// <returns></returns>
		public static XDocument BuildXmlRequest(MvtnSvcReqParams mvtnSvcReqParams, PrcsParmsParams prcsParams, SecurityParams securityParams, ICBNewAccount accountData)
		{
			// As in the list-based overload, PrcsAsTranStpOnFrstErr is written here as an empty
			// element with no value.
			return new XDocument
			(
				new XDeclaration("1.0", Encoding.UTF8.HeaderName, string.Empty),
				new XElement
				(
					mtvnSvcReqXmlns + "MtvnSvcReq",
					new XElement(mtvnSvcReqXmlns + "MtvnSvcVer", mvtnSvcReqParams.MtvnSvcVer),
					new XElement(mtvnSvcReqXmlns + "MsgUUID", mvtnSvcReqParams.MsgUUID),
					new XElement
					(
						mtvnSvcReqXmlns + "PrcsParms",
						new XElement(mtvnSvcReqXmlns + "SrcID", prcsParams.SrcID),
						new XElement(mtvnSvcReqXmlns + "TestInd", prcsParams.TestInd),
						new XElement
						(
							mtvnSvcReqXmlns + "PrcsRule",
							new XElement(mtvnSvcReqXmlns + "PrcsAsTranStpOnFrstErr")
						)
					),

					BuildAcctNbrGenElement(securityParams),
					BuildMbPassElement(securityParams),
					BuildNewCardAcctElement(securityParams, accountData)
				)
			);
		}

		/// <summary>
		/// Builds the account number generation element.
		/// </summary>
		/// <returns></returns>
		public static XElement BuildAcctNbrGenElement()
		{
			// Each call creates a new Guid, so no two Svc elements built this way share a request
			// ID.
			return BuildAcctNbrGenElement(new SvcParmsParams(CbSvcParamId, CBAcctNbrGen.Id, CBAcctNbrGen.SchemaVersion, Guid.NewGuid().ToString(), SvcParms.RoutingID), new SecurityParams(BasicAuth.UsrID, BasicAuth.Pwd));
		}

		/// <summary>
		/// Builds the account number generation element.
		/// </summary>
		/// <param name="svcParams">The service parameters.</param>
		/// <returns></returns>
		public static XElement BuildAcctNbrGenElement(SvcParmsParams svcParams)
		{
			return BuildAcctNbrGenElement(svcParams, new SecurityParams(BasicAuth.UsrID, BasicAuth.Pwd));
		}

		/// <summary>
		/// Builds the account number generation element.
		/// </summary>
		/// <param name="securityParams">The security parameters.</param>
		/// <returns></returns>
		public static XElement BuildAcctNbrGenElement(SecurityParams securityParams)
		{
			return BuildAcctNbrGenElement(new SvcParmsParams(CbSvcParamId, CBAcctNbrGen.Id, CBAcctNbrGen.SchemaVersion, Guid.NewGuid().ToString(), SvcParms.RoutingID), securityParams);
		}

		/// <summary>
		/// Builds an account number genration element using the specified parameters.
		/// </summary>
		/// <param name="svcParams">The service parameters.</param>
		/// <param name="securityParams">The security parameters.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException">svcParams
		/// or
		/// securityParams</exception>
		public static XElement BuildAcctNbrGenElement(SvcParmsParams svcParams, SecurityParams securityParams)
		{
			// Both arguments are read while the wrapper is built, so they are checked first and a
			// null fails with a named argument instead of a NullReferenceException.
			if (svcParams == null) { throw new ArgumentNullException("svcParams"); }
			if (securityParams == null) { throw new ArgumentNullException("securityParams"); }

			var svcElement = BuildSvcElementWrapper(svcParams, securityParams);

			// The request data uses its own namespace, separate from the envelope namespace, and
			// these two field values are fixed for every call.
			var msgElement =
				new XElement
				(
					mtvnCBAcctNbrGenReqXmlns + "CBAcctNbrGenReqData",
					new XElement(mtvnCBAcctNbrGenReqXmlns + "E130001", "0120"),
					new XElement(mtvnCBAcctNbrGenReqXmlns + "E130016", "472113003")
				);

			// BuildSvcElementWrapper always creates exactly one MsgData element, so First cannot
			// fail here.
			var msgDataElement = svcElement.Descendants(mtvnSvcReqXmlns + "MsgData").First();
			msgDataElement.Add(msgElement);

			return svcElement;
		}

		/// <summary>
		/// Builds the mb pass element.
		/// </summary>
		/// <returns></returns>
		public static XElement BuildMbPassElement()
		{
			// MB is used as ApplID here, while the other two services use CB.
			return BuildMbPassElement(new SvcParmsParams(MbPassSvcParamId, MBPass.Id, MBPass.SchemaVersion, Guid.NewGuid().ToString(), SvcParms.RoutingID), new SecurityParams(BasicAuth.UsrID, BasicAuth.Pwd));
		}

		/// <summary>
		/// Builds the mb pass element.
		/// </summary>
		/// <param name="svcParams">The service parameters.</param>
		/// <returns></returns>
		public static XElement BuildMbPassElement(SvcParmsParams svcParams)
		{
			SecurityParams securityParams = new SecurityParams(BasicAuth.UsrID, BasicAuth.Pwd);
			return BuildMbPassElement(svcParams, securityParams);
		}

		/// <summary>
		/// Builds the mb pass element.
		/// </summary>
		/// <param name="securityParams">The security parameters.</param>
		/// <returns></returns>
		public static XElement BuildMbPassElement(SecurityParams securityParams)
		{
			return BuildMbPassElement(new SvcParmsParams(MbPassSvcParamId, MBPass.Id, MBPass.SchemaVersion, Guid.NewGuid().ToString(), SvcParms.RoutingID), securityParams);
		}

		/// <summary>
		/// Builds the mb pass element.
		/// </summary>
		/// <param name="svcParams">The service parameters.</param>
		/// <param name="securityParams">The security parameters.</param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException">svcParams
		/// or
		/// securityParams</exception>
		public static XElement BuildMbPassElement(SvcParmsParams svcParams, SecurityParams securityParams)
		{
			if (svcParams == null) { throw new ArgumentNullException("svcParams"); }
			if (securityParams == null) { throw new ArgumentNullException("securityParams"); }

			var svcElement = BuildSvcElementWrapper(svcParams, securityParams);

			// Two MBPasData entries are always sent with the same E1005 and E1006; only the second
			// carries E1008 and E1009.
			var msgElement =
				new XElement
				(
					mtvnMBPassReqData + "MBPassReqData",
					new XElement
					(
						mtvnMBPassReqData + "MBPasDataLst",
						new XElement
						(
							mtvnMBPassReqData + "MBPasData",
							new XElement(mtvnMBPassReqData + "E1005", "130013"),
							new XElement(mtvnMBPassReqData + "E1006", "CB100"),
							new XElement(mtvnMBPassReqData + "E1007", "130013")
						),
						new XElement
						(
							mtvnMBPassReqData + "MBPasData",
							new XElement(mtvnMBPassReqData + "E1005", "130013"),
							new XElement(mtvnMBPassReqData + "E1006", "CB100"),
							new XElement(mtvnMBPassReqData + "E1007", "130035"),
							new XElement(mtvnMBPassReqData + "E1008", "B"),
							new XElement(mtvnMBPassReqData + "E1009", "5")
						)

					)
				);

			var msgDataElement = svcElement.Descendants(mtvnSvcReqXmlns + "MsgData").First();
			msgDataElement.Add(msgElement);

			return svcElement;
		}

		/// <summary>
		/// Builds the new card acct element.
		/// </summary>
		/// <param name="accountData">The account data.</param>
		/// <returns></returns>
		public static XElement BuildNewCardAcctElement(ICBNewAccount accountData)
		{
			return BuildNewCardAcctElement(new SvcParmsParams(CbSvcParamId, CBNewCrdAcct.Id, CBNewCrdAcct.SchemaVersion, Guid.NewGuid().ToString(), SvcParms.RoutingID), new SecurityParams(BasicAuth.UsrID, BasicAuth.Pwd), accountData);
		}

		/// <summary>
		/// Builds the new card acct element.
		/// </summary>
		/// <param name="svcParams">The service parameters.</param>
		/// <param name="accountData">The account data.</param>
		/// <returns></returns>
		public static XElement BuildNewCardAcctElement(SvcParmsParams svcParams, ICBNewAccount accountData)
		{
			return BuildNewCardAcctElement(svcParams, new SecurityParams(BasicAuth.UsrID, BasicAuth.Pwd), accountData);
		}

		/// <summary>
		/// Builds the new card acct element.
		/// </summary>
		/// <param name="securityParams">The security parameters.</param>
		/// <param name="accountData">The account data.</param>
		/// <returns></returns>
		public static XElement BuildNewCardAcctElement(SecurityParams securityParams, ICBNewAccount accountData)
		{
			return BuildNewCardAcctElement(new SvcParmsParams(CbSvcParamId, CBNewCrdAcct.Id, CBNewCrdAcct.SchemaVersion, Guid.NewGuid().ToString(), SvcParms.RoutingID), securityParams, accountData);
		}

		/// <summary>
		/// Builds the new card acct element.
		/// </summary>
		/// <param name="svcParams">The service parameters.</param>
		/// <param name="securityParams">The security parameters.</param>
		/// <param name="accountData">The account data.</param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException">svcParams
		/// or
		/// securityParams
		/// or
		/// accountData</exception>
		public static XElement BuildNewCardAcctElement(SvcParmsParams svcParams, SecurityParams securityParams, ICBNewAccount accountData)
		{
			// All three arguments are used to build the element, so a null fails here before any
			// work starts.
			if (svcParams == null) { throw new ArgumentNullException("svcParams"); }
			if (securityParams == null) { throw new ArgumentNullException("securityParams"); }
			if (accountData == null) { throw new ArgumentNullException("accountData"); }

			var svcElement = BuildSvcElementWrapper(svcParams, securityParams);

			var msgDataElement = svcElement.Descendants(mtvnSvcReqXmlns + "MsgData").First();
			// The stream is disposed after loading; it is rewound first because the builder may
			// return it positioned at its end.
			using (var stream = new FCNewCardAcctRequestBuilder().BuildNewCardRequest(accountData))
			{
				stream.Position = 0;
				var docElement = XElement.Load(stream);
				// Attributes on the loaded root are stripped before it is added under MsgData, and
				// then it is attached to the wrapper.
				docElement.RemoveAttributes();
				msgDataElement.Add(docElement);
			}
			return svcElement;
		}

		#region Private methods

		/// <summary>
		/// This creates the shared Svc envelope: SvcParms, BasicAuth credentials in clear text,
		/// then an empty MsgData that each caller fills in.
		/// </summary>
		private static XElement BuildSvcElementWrapper(SvcParmsParams svcParams, SecurityParams securityParams)
		{
			return
				new XElement
				(
					mtvnSvcReqXmlns + "Svc",
					new XElement
					(
						mtvnSvcReqXmlns + "SvcParms",
						new XElement(mtvnSvcReqXmlns + "ApplID", svcParams.ApplID), // CB or MB 
						new XElement(mtvnSvcReqXmlns + "SvcID", svcParams.SvcID),
						new XElement(mtvnSvcReqXmlns + "SvcVer", svcParams.SvcVer),
						new XElement(mtvnSvcReqXmlns + "RoutingID", svcParams.RoutingID)
					),
					new XElement
					(
						mtvnSvcReqXmlns + "Security",
						new XElement
						(
							mtvnSvcReqXmlns + "BasicAuth",
							new XElement(mtvnSvcReqXmlns + "UsrID", securityParams.UsrID),
							new XElement(mtvnSvcReqXmlns + "Pwd", securityParams.Pwd)
						)
					),
					new XElement(mtvnSvcReqXmlns + "MsgData")
				);
		}

		#endregion Private methods
	}
}
