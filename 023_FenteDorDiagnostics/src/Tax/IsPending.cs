/*
 * A condition that is true when the return's e-file status is Pending. A null context raises
 * ArgumentNullException, and a context of another type fails the cast to ReturnDiagnosticsContext.
 */
using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	internal class IsPending : Condition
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
			
			return returnContext.EFileStatus == EFileStatusType.Pending;
		}
		
		#endregion

		#region Publics to use internally...
		
		#endregion
		
		#region Internals & privates...
		#endregion

	}

}
