using System;
using System.Xml.Serialization;

namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
{
	/// <summary>
	/// Defines the parameters for MtvnSvcReq requests.
	/// </summary>
	[Serializable()]
	[XmlType(AnonymousType=true, Namespace="mtvnCWSvcReq")]
	[XmlRoot(Namespace="mtvnCWSvcReq", IsNullable=false)]
	[System.Diagnostics.DebuggerStepThrough()]
 	public class MvtnSvcReqParams
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MvtnSvcReqParams" /> class.
		/// </summary>
		/// <param name="mtvnSvcVer">The MtvnSvcVer.</param>
		/// <param name="msgUUID">The msg UUID.</param>
		public MvtnSvcReqParams(string mtvnSvcVer, string msgUUID)
		{
			// Both values are stored without checks; a null leaves the matching request element
			// empty.
			MtvnSvcVer = mtvnSvcVer;
			MsgUUID = msgUUID;
		}

		/// <summary>
		/// Gets the service version.
		/// </summary>
		/// <value>
		/// The service version.
		/// </value>
		public string MtvnSvcVer { get; private set; }

		/// <summary>
		/// Gets the message UUID.
		/// </summary>
		/// <value>
		/// The Message UUID.
		/// </value>
		public string MsgUUID { get; private set; }
	}
}
