/*
 * Base for steps that act on one return. The return context is the step's context, and typed
 * properties walk from it to the owning binder context and then to the binder mediator.
 */
using System;
using FenteDor.Diagnostics.Core;
using FenteDor.Taxes.Calculations;

namespace FenteDor.Diagnostics.Tax
{
	internal abstract class ReturnDiagnosticStep : DiagnosticsStep
	{
		#region Declarations...
		#endregion
		
		#region Constructors & destructors...
		
		protected internal ReturnDiagnosticStep (ReturnDiagnosticsContext returnContext) : base (returnContext)
		{
		}
		

		/// <summary>
		/// The predicate is set directly, so a null predicate gives an unconditional step instead
		/// of the base ArgumentNullException.
		/// </summary>
		protected internal ReturnDiagnosticStep (ReturnDiagnosticsContext returnContext, Predicate predicate) : this (returnContext)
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
		
		protected internal ReturnDiagnosticsContext ReturnContext
		{
			get { return (ReturnDiagnosticsContext) _context; }
		}
	
		protected internal BinderDiagnosticsContext BinderContext
		{
			// Binder-level state such as status and messages is reached through the return, which
			// lets per-return steps write to the binder.
			get { return ReturnContext.BinderContext; }
		}

		protected internal IBinderMediator BinderMediator
		{
			get { return BinderContext.BinderMediator; }
		}
	
		#endregion
		
		#region Internals & privates...
		#endregion
	}
}
