/*
 * Immutable bundle of one transaction's parameters, credentials, message element and Order.
 * FCProcessor keys its request dictionary by Order, so the values 1 to 3 must stay distinct.
 */
using System.ComponentModel.Composition;
using System.Xml.Linq;

namespace Sollavo.Taxes.BankProducts.WELSAVO {
	[Export(typeof(ISvcReqSvc))]
	public class SvcReqSvc : ISvcReqSvc
		{
		public SvcReqSvc(SvcParmsParams svcParmsData, SecurityParams securityData, int order, XElement msgData)
			{
			this.Order = order;
			this.SvcParmsData = svcParmsData;
			this.SecurityData = securityData;
			this.MsgData = msgData;
			}


		#region ISvcReqSvc Members

		public int Order { get; private set; }

		public SvcParmsParams SvcParmsData { get; private set; }

		public SecurityParams SecurityData { get; private set; }

		public XElement MsgData { get; private set; }

		#endregion
		}
	}
