/*
 * Disbursement classes; None is 0 and so is the default value.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public enum DisbursementClass
	{
        None = 0,
		RAL = 1,
		ERC = 2,
		Overage = 3,
		State = 4,
        Adjustment = 5
	}
}
