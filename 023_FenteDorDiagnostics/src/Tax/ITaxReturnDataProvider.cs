/*
 * Defines read-only queries for a return's e-file state per agency id, the 4868 and 2350 flags,
 * the EFIN and registration validity.
 */
namespace FenteDor.Diagnostics.Tax
{
	public interface ITaxReturnDataProvider
	{
		bool IsAccepted(string agencyId);
		bool IsPending(string agencyId);
		bool IsEFileMade(string agencyId);
		bool Is4868Accepted {get;}
		bool Is4868Pending {get;}
		bool Is2350Accepted {get;}
		bool Is2350Pending {get;}
		string EFIN {get;}
		bool IsRegistrationValid {get;}
	}
}
