/*
 * One ordered service transaction: its parameters, credentials and message element.
 */
using System.Xml.Linq;

namespace Sollavo.Taxes.BankProducts.WELSAVO {
	
    public interface ISvcReqSvc
    {
        int Order { get; }

        SvcParmsParams SvcParmsData { get; }

        SecurityParams SecurityData { get; }

        XElement MsgData { get; }
    }
}
