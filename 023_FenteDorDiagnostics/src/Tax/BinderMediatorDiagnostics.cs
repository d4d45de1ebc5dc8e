/*
 * Entry point for diagnosing a binder. It builds the selection criteria that decide which returns
 * qualify for e-filing and wraps them in a TaxDiagnosticStepsBuilder. It then runs a
 * DiagnosticsEngine over a fresh BinderDiagnosticsContext and hands that context back as the
 * status. Subclasses change which returns qualify by overriding GetEFileSelectionCriteria, while
 * the step list itself comes from the builder. Exceptions raised during the run are traced with
 * the package name and TIN, then rethrown.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using FenteDor.Diagnostics.Core;
using FenteDor.Taxes.Calculations;

namespace FenteDor.Diagnostics.Tax
{
	public class BinderMediatorDiagnostics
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
		protected virtual Condition GetEFileSelectionCriteria ()
		{
			// A return qualifies when it supports e-filing and is not accepted, pending, in error
			// or paper. AndCondition checks these in this order and stops at the first that fails.
			return new AndCondition (new Condition[] { new SupportsElectronicFiling (), 
														new NotCondition (new IsAccepted ()),
														new NotCondition (new IsPending ()),
														new NotCondition (new ErrorsDetected ()),
														new NotCondition (new IsPaper ()) });
				
		}

		#endregion

		#region Publics to use internally...
		
		/// <summary>
		/// Only the first inner exception's message is written, and the trace is flushed
		/// immediately.
		/// </summary>
		private static void LogException (string packageName, string tin, Exception E)
		{
			Trace.WriteLine (string.Format (CultureInfo.CurrentCulture, "Package = {0} TIN = {1}", packageName, tin));
			Trace.WriteLine (E.Message);
			if (E.InnerException != null)
				Trace.WriteLine (E.InnerException.Message);

			Trace.WriteLine (E.StackTrace.ToString ());
			Trace.Flush ();
		}


		private static IBinderDiagnosticsStatus InternaDiagnose (IBinderMediator binderMediator, IDiagnosticsStepsBuilder stepsBuilder)
		{
			// verify the status of each binder document
			DiagnosticsEngine engine = new DiagnosticsEngine (stepsBuilder);
			// The context is both the input to every step and the returned status object.
			BinderDiagnosticsContext binderContext = new BinderDiagnosticsContext (binderMediator);
			engine.Diagnose (binderContext);	// diagnose binder

			return binderContext;
		}
		
		public IBinderDiagnosticsStatus Diagnose (IBinderMediator binderMediator, IDiagnosticsStepsBuilder stepsBuilder)
		{
			if (binderMediator == null)
				throw new ArgumentNullException ("binderMediator");

			// A null stepsBuilder makes the DiagnosticsEngine constructor throw inside this block,
			// so it is logged before being rethrown.
			try
			{
				Condition eFileSelectionCriteria = GetEFileSelectionCriteria ();
				
				IBinderDiagnosticsStatus ret =  InternaDiagnose (binderMediator, stepsBuilder);
				
				return ret;
			}
			catch (Exception E)
			{
				LogException (binderMediator.PackageName, binderMediator.TIN, E);
				// A bare throw keeps the original stack trace.
				throw;
			}
		}
		public IBinderDiagnosticsStatus Diagnose (IBinderMediator binderMediator)
		{
			if (binderMediator == null)
				throw new ArgumentNullException ("binderMediator");

			Condition eFileSelectionCriteria = GetEFileSelectionCriteria ();
			// The criteria's Evaluate becomes the predicate of each AssignEFileType step, so it is
			// evaluated once per return context.
			IDiagnosticsStepsBuilder stepsBuilder = new TaxDiagnosticStepsBuilder (new Predicate (eFileSelectionCriteria.Evaluate));

			return Diagnose (binderMediator, stepsBuilder);
		}
		
		#endregion
		
		#region Internals & privates...
		#endregion

	}

}
