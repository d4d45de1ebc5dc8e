/*
 * Builds the ordered step list for one binder. The list holds an EFIN registration check, a group
 * of per-return e-file status reports, a group of per-return checks ending with binder status and
 * SSN steps, and a final pay-per-return authorization check. Both groups are gated on the binder
 * not being Unregistered, which only the first step sets, so the order of the four top-level steps
 * matters. The e-file selection predicate passed in is attached to every AssignEFileType step.
 */
using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	internal class TaxDiagnosticStepsBuilder : IDiagnosticsStepsBuilder
	{
		#region Declarations...
		
		/// <summary>
		/// Evaluated against each return context when that return's AssignEFileType step performs.
		/// </summary>
		private Predicate _eFileSelectionCriteria;
		#endregion
		
		#region Constructors & destructors...

		internal TaxDiagnosticStepsBuilder (Predicate eFileSelectionCriteria)
		{
			if (eFileSelectionCriteria == null)
				throw new ArgumentNullException ("isElectronicFilingApplicable");

			_eFileSelectionCriteria = eFileSelectionCriteria;
		}
		#endregion

		#region Gegerators...
		#endregion

		#region Setters...
		 
		#endregion
		
		#region Overrides...		
		#endregion

		#region Inherited parts...
		
		#region IDiagnosticsStepsBuilder Members...

		public DiagnosticStepsCollection BuildDiagnosticSteps (object context)
		{
			BinderDiagnosticsContext binderContext = (BinderDiagnosticsContext) context;
			DiagnosticStepsCollection steps = new DiagnosticStepsCollection ();
		
			steps.Add (new CheckElectronicFilingIdentifer (binderContext));
            steps.Add (GetElectronicFilingStatusSteps (binderContext));
			steps.Add (GetInternalDiagnosticSteps (binderContext));
			steps.Add (new CheckPayPerReturnOption (binderContext));

			return steps;
		}

		#endregion
		#endregion
		
		#region Publics to use in derived classes...
		#endregion

		#region Publics to use internally...
		#endregion
		
		#region Internals & privates...
		/// <summary>
		/// A predicate over the binder context that gates the SSN step.
		/// </summary>
		private bool IsIndividualPackage (object context)
		{
			BinderDiagnosticsContext binderContext = (BinderDiagnosticsContext) context;
			bool result = TaxUtilities.IsIndividualPackage (binderContext.PackageName);
			return result;
		}
		
		private bool IsRegistrationValid (object context)
		{
			BinderDiagnosticsContext binderContext = (BinderDiagnosticsContext) context;
			// This is read when the group performs, after CheckElectronicFilingIdentifer has run,
			// so it reflects that step's result.
			bool result = binderContext.Status != BinderStatus.Unregistered;
			return result;
		}

        private DiagnosticsStep GetElectronicFilingStatusSteps (BinderDiagnosticsContext binderContext) {
			DiagnosticStepsGroup ret = new DiagnosticStepsGroup (binderContext, new Predicate (IsRegistrationValid));
			// Adds one status report per return in the binder, each skipped unless the return
			// supports electronic filing.
			foreach (ReturnDiagnosticsContext returnContext in binderContext)
                ret.Add (new CheckElectronicFilingStatus (returnContext, new Predicate (new SupportsElectronicFiling ().Evaluate)));	// apply step only to EFile agency

			return ret;
		}

		private DiagnosticsStep GetInternalDiagnosticSteps (BinderDiagnosticsContext binderContext)
		{
			DiagnosticStepsGroup stepGroup = new DiagnosticStepsGroup (binderContext, new Predicate (IsRegistrationValid));	

			foreach (ReturnDiagnosticsContext returnContext in binderContext)
			{
				// Returns whose agency is not enabled get no per-return checks and are never
				// assigned an e-file target.
				if (returnContext.IsAgencyEnabled)
				{
					// A new builder is created per return and shared by that return's exclusions
					// and warnings checks.
					IDiagnosticsMessagesFactoryBulder factoryBuilder = new DiagnosticsMessagesFactoryBulder ();

					stepGroup.Add (new CheckExclusions (returnContext, factoryBuilder));

					// Restricted-entry checks run only for returns that support e-filing and are
					// not paper; AndCondition tests e-file support first.
					Predicate applySecificChecking = new Predicate (new AndCondition (new Condition[] { new SupportsElectronicFiling (),
																										new NotCondition (new IsPaper ())}).Evaluate);
					
					stepGroup.Add (new CheckRestrictedEntries (returnContext, applySecificChecking));
					stepGroup.Add (new CheckWarnings (returnContext, factoryBuilder));
					stepGroup.Add (new CheckOverriddenEntries (returnContext));
					stepGroup.Add (new CheckEstimatedEntries (returnContext));
					// This is the last per-return step, so the selection predicate is evaluated
					// after the checks above it have run for the same return.
					stepGroup.Add (new AssignEFileType (returnContext, _eFileSelectionCriteria));
				}
				
			} // foreach (ReturnDiagnosticsContext returnContext in binderContext)
			
			// Added after every return's steps, so it sees the targets assigned across the whole
			// binder.
			stepGroup.Add (new AssignBinderEFileStatus (binderContext));
			
			// SSN diagnostics
			stepGroup.Add (new SSNDiagnostics (binderContext, new Predicate(IsIndividualPackage)));
			return stepGroup;
		}
		#endregion
	}
}
