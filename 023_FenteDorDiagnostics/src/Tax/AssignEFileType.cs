/*
 * Decides which electronic-filing target a single return goes to and writes it to the return
 * context's EFileAgencyTarget. Federal returns get Federal. State returns in an individual package
 * take their target from the state properties, possibly narrowed to a state-only form, and other
 * state returns get StandAloneState. The builder attaches the e-file selection criteria as this
 * step's predicate, so only returns passing the criteria are assigned. AssignBinderEFileStatus
 * later counts returns whose target is not None.
 */
using System;
using System.Globalization;
using FenteDor.Diagnostics.Core;
using FenteDor.Taxes.Calculations;
using FenteDor.Taxes.Configuration;
using FenteDor.Taxes.ElectronicFiling;
using FenteDor.Taxes.Registration;

namespace FenteDor.Diagnostics.Tax
{
	internal class AssignEFileType : ReturnDiagnosticStep
	{
		#region Declarations...
		#endregion
		
		#region Constructors & destructors...
		
		protected internal AssignEFileType (ReturnDiagnosticsContext returnContext, Predicate predicate) : base (returnContext, predicate)
		{
		}
		

		#endregion

		#region Gegerators...
		#endregion

		#region Setters...
		#endregion
		
		#region Overrides...	

		protected internal override void InternalPerform ()
		{
			AgencyType agencyType = TaxUtilities.GetAgencyType (ReturnContext.AgencyId);
			// Returns of any other agency type keep whatever target they already had.
			if (agencyType == AgencyType.Federal || agencyType == AgencyType.State)		// only on Federal and State returns
			{
				// determine type of agency
				if (agencyType == AgencyType.Federal)
					ReturnContext.EFileAgencyTarget = EFileAgencyTarget.Federal;
				else if (TaxUtilities.IsIndividualPackage (BinderContext.PackageName))
					HandleIndividualAgency ();
				else
					ReturnContext.EFileAgencyTarget = EFileAgencyTarget.StandAloneState;
			}
		}
		#endregion
		
		#region Publics to use in derived classes...
		#endregion

		#region Publics to use internally...
		#endregion
		
		#region Internals & privates...
		
		//individual state return
         private void HandleIndividualAgency () {
	        // For individual state returns, a missing state properties entry is fatal and raises
	        // DiagnosticException naming the agency id.
	        StateProperties stateProp = StateCapabilitiesFactory.GetStateProperties (ReturnContext.AgencyId);
	        
            if( null == stateProp){
                String commonFormat = "Cannot find state properties for {0}.";
				throw new DiagnosticException (String.Format( CultureInfo.CurrentCulture, commonFormat, ReturnContext.AgencyId) );
			}

            ReturnContext.EFileAgencyTarget = stateProp.EFileAgencyTarget;
            // Only a FederalState target is refined here; any other target taken from the
            // properties is kept unchanged.
            if( stateProp.EFileAgencyTarget == EFileAgencyTarget.FederalState ){
               if(  stateProp.StateOnlyAllow){
                   StateResidency residence = ReturnContext.Residency;
                   // Example: state-only filing is allowed, but the state does not allow
                   // state-only non-resident filing. A non-resident return then stays
                   // FederalState, while a resident return, or a non-resident one where it is
                   // allowed, becomes FederalStateOnly.
                   if( TaxUtilities.IsNonResidentState ( residence ) &&
                          ! stateProp.StateOnlyNonResidentAllow ){
                          
                       ReturnContext.EFileAgencyTarget = EFileAgencyTarget.FederalState;
                   }
                   else
                       ReturnContext.EFileAgencyTarget = EFileAgencyTarget.FederalStateOnly;
                   
               }
               else
                   ReturnContext.EFileAgencyTarget = EFileAgencyTarget.FederalState;
               
            }
        }
         #endregion
     }

}
