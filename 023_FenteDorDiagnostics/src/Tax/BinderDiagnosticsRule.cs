/*
 * Base rule for binder diagnostics. It takes the BinderDiagnosticsActions stored in the inherited
 * Actions property and drives it through one fixed pass: exclusions for each e-file-enabled
 * return, then restricted entries across the binder, then warnings for every return, then
 * overridden and estimated entries.
 */
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	public class BinderDiagnosticsRule : DiagnosticRule
	{
		public BinderDiagnosticsActions BinderActions
		{
			get
			{
				// Throws InvalidCastException if Actions holds another type.
				return (BinderDiagnosticsActions) Actions;
			}
			set
			{
				Actions = value;
			}
		}

		public IBinderMediator BinderMediator
		{
			get
			{
				return BinderActions.BinderMediator;
			}
		}

		public BinderDiagnosticsStatus DiagnosticsStatus
		{
			get
			{
				return BinderActions.DiagnosticsStatus;
			}
		}

		/// <summary>
		/// Excludes the Bank and SVCard agency types; derived rules override this to narrow it
		/// further.
		/// </summary>
		protected virtual bool IsElectonicFilingApplicable(IReturnMediator returnMediator)
		{
			return 
				returnMediator.ReturnAgencyType  !=	AgencyType.Bank 
				&& 
				returnMediator.ReturnAgencyType !=  AgencyType.SVCard;
		}

		protected override void InternalPerform()
		{
			foreach (IReturnMediator returnMediator in BinderMediator)
			{
				if (returnMediator.IsEFileOptionEnabled)
				{
					BinderActions.PerformExclusions(returnMediator); 
					if (!IsElectonicFilingApplicable(returnMediator))
					{
						BinderActions.SetEFileDisabled(returnMediator.ModuleName);     
				    }
				}
				else
				{
					BinderActions.SetEFileDisabled(returnMediator.ModuleName); 
				}
			}

			BinderActions.CheckRestrictedEntries();	

			foreach (IReturnMediator returnMediator in BinderMediator)
			{
				BinderActions.PerformWarnings(returnMediator);
			}

			BinderActions.CheckOverriddenEntries();
			BinderActions.CheckEstimatedEntries();
		}
	}
}
