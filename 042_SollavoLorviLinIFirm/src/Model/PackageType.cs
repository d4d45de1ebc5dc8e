namespace Sollavo.LorviLin.IFirm.Model
{
	/// <summary>
	/// Available package types in LorviLin
	/// </summary>
	public enum PackageType
	{
		/// <summary>
		/// The numbers do not follow the order of the lookup tables. Code that stores or sends
		/// these as integers depends on these exact values.
		/// </summary>
		None = 0, // Packages
		Individual = 1,
		Fiduciary = 2,
		Partnership = 3,
		SCorp = 4 ,
		CCorp = 5,
		ExemptOrg = 6,
		EmplBenefit = 7,
		EstateTax = 8,
		GiftTax = 9,
		Misc = 10
	}
}
