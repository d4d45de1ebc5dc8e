/*
 * Base for a single diagnostic step, which carries a context object and an optional predicate.
 * Perform runs the subclass's InternalPerform only when the predicate is absent or returns true
 * for that context.
 */
using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Core
{
	internal abstract class DiagnosticsStep
	{
		#region Declarations...
		
		/// <summary>
		/// Null means the step is unconditional.
		/// </summary>
		protected internal Predicate _predicate;
		protected internal object _context;
		
		#endregion
		
		#region Constructors & destructors...
		
		internal DiagnosticsStep ()
		{
		}
		
		/// <summary>
		/// This constructor leaves the context null, so the predicate and InternalPerform will see
		/// a null context.
		/// </summary>
		internal DiagnosticsStep (Predicate predicate)
		{
			if (predicate == null)
				throw new ArgumentNullException ("predicate");

			_predicate = predicate;
		}

		internal DiagnosticsStep (object context)
		{
			if (context == null)
				throw new ArgumentNullException ("context");
			
			_context = context;
		}

		internal DiagnosticsStep (object context, Predicate predicate) : this (context)
		{
			if (predicate == null)
				throw new ArgumentNullException ("predicate");

			_predicate = predicate;
		}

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
		#endregion

		#region Publics to use internally...
		
		/// <summary>
		/// The predicate is evaluated at perform time, not construction time, so it sees changes
		/// that earlier steps made to the context.
		/// </summary>
		protected internal void Perform ()
		{
			if (_predicate == null || _predicate (_context))
				InternalPerform ();
		}
		
		#endregion
		
		#region Internals & privates...

		protected internal abstract void InternalPerform ();

		#endregion
	}
}
