/*
 * COM-visible contract for FCProcessor. It has three overloads that send a new-account request,
 * plus read access to the config, the last request and response documents, and the extensions.
 */
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Sollavo.Taxes.BankProducts.WELSAVO
{

    [ComVisible(true)]
    [Guid("8BD39A84-B4B1-4A86-B7A8-A9132F9FCACA")]
	public interface IFCProcessor
	{
		FCConfig Config { get; }

		CBRequestResponse BuildAndSendRequest(ICBNewAccount account);
        
        CBRequestResponse BuildAndSendRequest(ICBNewAccount account, string configFileNamePath);
        
        CBRequestResponse BuildAndSendRequest(ICBNewAccount account, FCConfig config);
		
		XDocument XmlRequest { get; }
        
        XDocument XmlResponse { get; }
        
		FCExtensions FinConnectExtensions { get; }
	}
}
