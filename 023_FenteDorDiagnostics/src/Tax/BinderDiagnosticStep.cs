/*
 * Base for steps that act on the whole binder. The binder context is stored as the step's context
 * and read back through the typed BinderContext property.
 */
using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	internal abstract class BinderDiagnosticStep : DiagnosticsStep
	{
		#region Declarations...
		
		#endregion
		
		#region Constructors & destructors...
		
		internal BinderDiagnosticStep (BinderDiagnosticsContext binderContext) : base (binderContext)
		{
		}
		

		/// <summary>
		/// The predicate is assigned directly, bypassing the base null check, so passing null gives
		/// a step that always runs.
		/// </summary>
		internal BinderDiagnosticStep (BinderDiagnosticsContext binderContext, Predicate predicate) : this (binderContext)
		{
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
		
		
		protected internal BinderDiagnosticsContext BinderContext
		{
			// The cast holds because both constructors store a BinderDiagnosticsContext.
			get { return (BinderDiagnosticsContext) _context; }
		}
	
		#endregion
		
		#region Internals & privates...
		#endregion
	}
}
