/*
 * A condition that asks TaxUtilities whether the return's agency, within the binder's package, is
 * a stand-alone state agency. The package name comes from the return's binder context, and a null
 * context raises ArgumentNullException.
 */
using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	internal class IsStandaloneStateAgency : Condition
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

		public override bool Evaluate (object context)
		{
			if (context == null)
				throw new ArgumentNullException ("context");

			ReturnDiagnosticsContext returnContext = (ReturnDiagnosticsContext) context;
			
			return TaxUtilities.IsStandaloneStateAgency (returnContext.BinderContext.PackageName, returnContext.AgencyId); 
		}
		
		#endregion

		#region Publics to use internally...

		#endregion
		
		#region Internals & privates...

		#endregion

	}

}
