namespace Sollavo.Taxes.BankProducts.WELSAVO{
	
	/// <summary>
	/// Values to set xml processing parameter child;  wrapped up in type for loose coupling.
	/// </summary>
	public interface IPrcsParams{
		
		/// <summary>
		/// Source ID i.e. demo|prod
		/// </summary>
		string SrcID {get;}

		/// <summary>
		/// Y|N Flag indicating when testing.
		/// </summary>
		string TestInd {get;}
	}
}
