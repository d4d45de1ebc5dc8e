/*
 * A condition that returns false for every context, null included, without inspecting it. Negated,
 * as in the extensions criteria, it never excludes a return.
 */
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	internal class IsExtensionPending : Condition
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
			return false;
		}
		
		#endregion

		#region Publics to use internally...
		#endregion
		
		#region Internals & privates...
		#endregion

	}

}
