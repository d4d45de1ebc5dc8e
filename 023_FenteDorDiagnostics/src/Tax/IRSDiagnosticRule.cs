/*
 * Limits e-filing to federal-agency returns and to state returns whose properties, looked up by
 * agency id, target combined federal and state filing. A state with no properties, or with another
 * target, is treated as not applicable, so its e-filing gets disabled.
 */
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	[DiagnosticRule("CCorp.IRS")]
	[DiagnosticRule("Individual.IRS")]
	[DiagnosticRule("SCorp.IRS")]
	[DiagnosticRule("Partnership.IRS")]
	public class IRSDiagnosticRule : EfileableBinderDiagnosticsRule
	{
		protected override bool IsElectonicFilingApplicable(IReturnMediator returnMediator)
		{
			if (base.IsElectonicFilingApplicable(returnMediator))
			{
				if (TaxUtilities.IsFederalAgency(returnMediator.AgencyId))
				{
					return true;
				}

				StateProperties stateProperties = StateCapabilitiesFactory.GetStateProperties(returnMediator.AgencyId);

				if (stateProperties != null)
				{
					if (stateProperties.TargetEfileType == TargetEFileType.FederalState)
					{
						return true;
					}
				}
			}

			return false;
		}
	}
}
