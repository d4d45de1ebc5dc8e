/*
 * Rule for standalone state filings of individual binders. Only returns whose state properties
 * target standalone state are applicable, and finding one sets _returnSelected while the base
 * checks run. The binder is marked invalid, with a message, when the federal e-file has not been
 * made, or when no return was selected after the base checks.
 */
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	[DiagnosticRule("Individual.Standalone")]
	public class StandaloneStateDiagnosticRule : EfileableBinderDiagnosticsRule
	{
		private bool _returnSelected = false;

		protected override bool IsElectonicFilingApplicable(IReturnMediator returnMediator)
		{
			if (base.IsElectonicFilingApplicable(returnMediator)) 
			{
				StateProperties stateProperties = StateCapabilitiesFactory
					.GetStateProperties(returnMediator.AgencyId);

				if (stateProperties != null)
				{
					if (stateProperties.EFileAgencyTarget == FenteDor.Taxes.ElectronicFiling.EFileAgencyTarget.StandAloneState)
					{
						_returnSelected = true;
						return true;
					}
				}
			}

			return false;
		}

		protected bool IsFederalEFileMade
		{
			get
			{
				IReturnMediator returnMediatpr = BinderActions.BinderMediator.FederalReturn;
				return returnMediatpr.IsEFileMade;
			}
		}

		protected override void InternalPerform()
		{
			if (!IsFederalEFileMade)
			{
				BinderActions.SetFederalEFileNotMade();
				BinderActions.SetBinderInvalid();
			}

			base.InternalPerform();

			if (!_returnSelected)
			{
				BinderActions.SetNoStateReturnsAvailable();
				BinderActions.SetBinderInvalid();
			}
		}
	}
}
