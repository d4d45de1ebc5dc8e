/*
 * A variant of the binder diagnostics whose e-file selection admits only extension returns.
 */
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	public class BinderMediatorDiagnosticsExtensions : BinderMediatorDiagnostics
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
		
		protected override Condition GetEFileSelectionCriteria ()
		{
            // Example: a return qualifies only if it supports e-filing and is an extension. It
            // must also be neither accepted, pending nor in error, and must not be at once paper,
            // a federal-state agency return and in an individual package. A paper return failing
            // any one of those three tests is not excluded by that clause, so IsPaper alone does
            // not disqualify here as it does in the base criteria. IsExtensionAccepted and
            // IsExtensionPending return false for every context, so their negations never exclude
            // a return.
            return new AndCondition (new Condition[] { 
                                                    new SupportsElectronicFiling (),
                                                    new NotCondition( new AndCondition ( new Condition[] {
                                                                                                            new IsPaper (),
                                                                                                            new IsFederalStateAgency (),
                                                                                                            new IsIndividualPackage()
                                                                                                          })),
                                                    new NotCondition (new IsAccepted ()),
                                                    new NotCondition (new IsPending ()),
                                                    new NotCondition (new IsExtensionAccepted ()),
                                                    new NotCondition (new IsExtensionPending ()),
                                                    new NotCondition (new ErrorsDetected ()),
                                                    new IsExtension() });
		}
 		#endregion

		#region Publics to use internally...
		#endregion
		
		#region Internals & privates...
		#endregion

	}

}
