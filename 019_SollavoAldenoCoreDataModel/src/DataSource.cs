/*
 * Sources a data update can come from; Unknown is 0, so an unset DataSource field reads as
 * Unknown.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public enum DataSource
    {
        Unknown = 0,
        DBUpdate = 1,
        AldenoAck = 2,
        FedAck = 3,
        FedXmlAck = 4,
        Mailbox = 5,
        StateAck = 6,
        BankAck = 7,
        BankApp = 8,
        BankCheckPrint = 9,
        SentToAgencyAck = 10,
        TWReturn = 11
    }
}
