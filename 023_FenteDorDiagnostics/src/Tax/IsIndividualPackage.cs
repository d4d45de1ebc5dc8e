/*
 * A condition that is true when the binder owning the return uses an individual package. The
 * answer depends only on the binder's package name, so it is the same for every return in a
 * binder.
 */
using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	internal class IsIndividualPackage : Condition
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
			
			return TaxUtilities.IsIndividualPackage (returnContext.BinderContext.PackageName);
		}
		
		#endregion

		#region Publics to use internally...

		#endregion
		
		#region Internals & privates...

		#endregion

	}

}
