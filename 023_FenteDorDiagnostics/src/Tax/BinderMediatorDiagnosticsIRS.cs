/*
 * Narrows the base e-file selection to returns for which IsFederalStateAgency also holds.
 */
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	public class BinderMediatorDiagnosticsIRS : BinderMediatorDiagnostics
	{
		#region Declarations...
		#endregion

		#region Constructors & destructors...
		#endregion

		#region Gegerators...
		#endregion

		#region Setters...
		#endregion
		
		#region Overrides...
		#endregion

		#region Inherited parts...
		#endregion
		
		#region Publics to use in derived classes...
		
		protected override Condition GetEFileSelectionCriteria ()
		{
			// base.GetEFileSelectionCriteria calls the base version directly, so the base rules
			// are kept and evaluated before the agency test.
			return new AndCondition (new Condition[] { base.GetEFileSelectionCriteria (),
															new IsFederalStateAgency (),
														} );
				
		}

		#endregion

		#region Publics to use internally...
		#endregion
		
		#region Internals & privates...
		#endregion

	}

}
