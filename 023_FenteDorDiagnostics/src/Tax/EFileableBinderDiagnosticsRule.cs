/*
 * Decides whether a binder of one of the listed package types can be e-filed. If the federal
 * return is not paper and registration is valid, it records accepted or pending returns, disables
 * state returns that can't be e-filed, runs the base checks and checks authorization. It then
 * assigns e-file types and either sets the binder to EFile or reports it as not e-fileable. If the
 * federal return is paper, it runs the base checks, lets eligible state returns file standalone,
 * and falls back to Paper status when none does. Derived rules change the outcome by overriding
 * IsElectonicFilingApplicable.
 */
using System.Diagnostics;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	[DiagnosticRule("CCorp")]
	[DiagnosticRule("Fiduciary")]
	[DiagnosticRule("ExemptOrgR")]
	[DiagnosticRule("Individual")]
	[DiagnosticRule("Partnership")]
	[DiagnosticRule("SCorp")]
	public class EfileableBinderDiagnosticsRule : BinderDiagnosticsRule
	{
		protected bool IsFederalAccepted()
		{
			return BinderMediator.FederalReturn.IsAccepted;
		}

		protected void SetFederalAccepted()
		{
			BinderActions.SetAccepted(BinderMediator.FederalReturn.ModuleName);
		}

		protected bool IsFederalPending()
		{
			return BinderMediator.FederalReturn.IsPending;
		}

		protected void SetFederalPending()
		{
			BinderActions.SetPending(BinderMediator.FederalReturn.ModuleName);
		}

        /// <summary>
        /// Decides per return: when not applicable, e-filing is disabled; when applicable with the
        /// option off, the not-available notice is added. With the option on, federal-agency
        /// returns are left to CheckFederalModuleEFileStatus, and other returns test paper before
        /// accepted and accepted before pending.
        /// </summary>
        protected void CheckStateModulesEFileStatus()
		{
			foreach (IReturnMediator returnMediator in BinderMediator)
			{
                if (IsElectonicFilingApplicable(returnMediator))
                {
                    if (returnMediator.IsEFileOptionEnabled)
                    {
                        //If the state return is filed through imported from federal, go to next return till we find stand-alone.
                        if(!TaxUtilities.IsFederalAgency(returnMediator.AgencyId))
                        {
                            if (returnMediator.IsPaper)
                            {
                                Debug.WriteLine("[" + returnMediator.ModuleName + "] IsEFileOption = YES; IsPaper = YES;");    

                                BinderActions.SetEFileDisabled(returnMediator.ModuleName);     
                            }
                            else if (returnMediator.IsAccepted)
                            {
                                Debug.WriteLine("[" + returnMediator.ModuleName + "] IsEFileOption = YES; IsPaper = NO; IsAccepted == YES;");

                                BinderActions.SetAccepted(returnMediator.ModuleName); 
                            }
                            else if (returnMediator.IsPending)
                            {
                                Debug.WriteLine("[" + returnMediator.ModuleName + "] IsEFileOption = YES; IsPaper = NO; IsPending == YES;");

                                BinderActions.SetPending(returnMediator.ModuleName); 
                            }
                        }
                    }
                    else
                    {
                        Debug.WriteLine("[" + returnMediator.ModuleName + "] IsEFileOption = NO;");

                        BinderActions.SetEFileNotAvailable(returnMediator.ModuleName); 
                    }
                }
                else
                {
                    Debug.WriteLine("[" + returnMediator.ModuleName + "] IsEFileOption = NA;");

                    BinderActions.SetEFileDisabled(returnMediator.ModuleName);     
                }
			}
		}

		/// <summary>
		/// Accepted is tested before pending, so a return reporting both is treated as accepted.
		/// </summary>
		protected void CheckFederalModuleEFileStatus()
		{
			if (IsElectonicFilingApplicable(BinderMediator.FederalReturn))
			{
				if (IsFederalAccepted())
				{
					Debug.WriteLine("[Federal] IsEFileOption = YES; IsPaper = NO; IsAccepted == YES;");

					SetFederalAccepted();  
				}
				else if (IsFederalPending())
				{
					Debug.WriteLine("[Federal] IsEFileOption = YES; IsPaper = NO; IsPending == YES;");

					SetFederalPending(); 
				}
			}
		}

		protected override void InternalPerform()
		{
			if (!BinderMediator.IsFederalPaper)
			{
				// An unregistered binder gets only the unregistered status and message; none of
				// the other checks run.
				if (!BinderMediator.IsRegistrationValid)
				{
					Debug.WriteLine("IsRegistrationValid == NO");

					BinderActions.SetBinderAsUnregistered();
				}
				else
				{
					Debug.WriteLine("IsRegistrationValid == YES");

					CheckFederalModuleEFileStatus();

            		CheckStateModulesEFileStatus(); 

					base.InternalPerform();

					// The status is tested again below because CheckPPROption can itself set
					// Error.
					if (DiagnosticsStatus.Status != BinderStatus.Error)
					{
						BinderActions.CheckPPROption();
					}

					if (DiagnosticsStatus.Status != BinderStatus.Error)
					{
						// Reached only when Status isn't Error, which is one of the three states
						// AssignEFileStatus rejects.
						if (BinderActions.AssignEFileStatus())
						{
							BinderActions.SetBinderAsEFileable();
						}
						else
						{
							// With no eligible return, the binder becomes Error and also gets the
							// not-e-fileable message.
							BinderActions.SetBinderInvalid(); 
							BinderActions.SetBinderAsNotEFileable(); 
						}
					}
					else
					{
						BinderActions.SetBinderAsNotEFileable(); 
					}
				}
			}
			else
			{
				base.InternalPerform();

				foreach (ReturnDiagnosticsStatus rdStatus in DiagnosticsStatus)  
				{
                    // When the federal return is paper, a state return is still e-filed standalone
                    // if it is eligible and either MISBT e-file applies, or it isn't federal and
                    // the package isn't an individual package. The binder then becomes EFile
                    // unless it is already Error.
                    if(TaxUtilities.IsMISBTEFile(BinderActions.BinderMediator.PackageName, rdStatus.ModuleName))
                    {
                        //Allow efile if federal is paper and state is eligible.
                        if (rdStatus.IsEFileEligible)
                        {
                            rdStatus.EFileType = TargetEFileType.StandAloneState;
                            if (DiagnosticsStatus.Status != BinderStatus.Error)
                            {
                                DiagnosticsStatus.Status = BinderStatus.EFile;
                            }
                        }
                    }
                    else if (!TaxUtilities.IsFederalAgency(rdStatus.ModuleName)
                        && !TaxUtilities.IsIndividualPackage(BinderActions.BinderMediator.PackageName))
					{
                        if (rdStatus.IsEFileEligible)
                        {
                            rdStatus.EFileType = TargetEFileType.StandAloneState;
                            if (DiagnosticsStatus.Status != BinderStatus.Error)
                            {
                                DiagnosticsStatus.Status = BinderStatus.EFile;
                            }
                        }
					}
				}

				// For example, with no errors and no eligible state return, the status is neither
				// EFile nor Error here, so the binder is marked Paper with an Ok result; one
				// eligible state return would already have set it to EFile.
				if (DiagnosticsStatus.Status != BinderStatus.Error							
					&& DiagnosticsStatus.Status != BinderStatus.EFile)
				{
					BinderActions.SetBinderAsPaper(); 
				}
			}
		}
	}
}
