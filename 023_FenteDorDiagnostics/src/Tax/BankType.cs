/*
 * Lists bank kinds with fixed numeric codes; None is zero.
 */
namespace FenteDor.Diagnostics.Tax
{
	public enum BankType
	{
		None = 0,
		Chase = 1,
		HSBC = 2,
		Liberty = 3,
		Republic = 4,
		SantaBarbara = 5,
		RiverCity = 6
	}
}
