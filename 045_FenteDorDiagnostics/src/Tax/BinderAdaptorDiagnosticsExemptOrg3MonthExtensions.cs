/*
 * Two BinderAdaptorDiagnostics subclasses choose which returns qualify for electronic-filing
 * selection by overriding GetEFileSelectionCriteria with an AndCondition over
 * TaxReturnDiagnosticContext. Both require an extension that supports electronic filing and is not
 * paper, pending, accepted, extension-accepted or flagged with errors. They differ only on
 * Is990ThreeMonthExtensionAccepted, so one return can match at most one of them.
 */
using Sollavo.Taxes.ElectronicFiling;

using FenteDor.Diagnostics.Core;
using FenteDor.Diagnostics.Tax.Logic;

namespace FenteDor.Diagnostics.Tax
{
  public class BinderAdaptorDiagnosticsExemptOrg3MonthExtensions : BinderAdaptorDiagnostics
  {
    protected override Condition<TaxReturnDiagnosticContext> GetEFileSelectionCriteria()
    {
      // Every condition listed must hold; this class takes only extensions whose 990 three-month
      // extension is not yet accepted.
      return new AndCondition<TaxReturnDiagnosticContext>(
        new IsExtension(),
        new SupportsElectronicFiling(),
        new NotCondition<TaxReturnDiagnosticContext>(new IsExtensionAccepted()),
        new NotCondition<TaxReturnDiagnosticContext>(new Is990ThreeMonthExtensionAccepted()),
        new NotCondition<TaxReturnDiagnosticContext>(new IsPaper()),
        new NotCondition<TaxReturnDiagnosticContext>(new ErrorsDetected()),
        new NotCondition<TaxReturnDiagnosticContext>(new IsAccepted()),
        new NotCondition<TaxReturnDiagnosticContext>(new IsPending())
        );
    }
  }

  public class BinderAdaptorDiagnosticsExemptOrgAdditional3MonthExtensions : BinderAdaptorDiagnostics
  {
    protected override Condition<TaxReturnDiagnosticContext> GetEFileSelectionCriteria()
    {
      // Same conditions as the class above, except that Is990ThreeMonthExtensionAccepted must be
      // true, so it selects exactly the returns the first class excludes on that test.
      return new AndCondition<TaxReturnDiagnosticContext>(
        new IsExtension(),
        new SupportsElectronicFiling(),
        new Is990ThreeMonthExtensionAccepted(),
        new NotCondition<TaxReturnDiagnosticContext>(new IsExtensionAccepted()),
        new NotCondition<TaxReturnDiagnosticContext>(new IsPaper()),
        new NotCondition<TaxReturnDiagnosticContext>(new ErrorsDetected()),
        new NotCondition<TaxReturnDiagnosticContext>(new IsAccepted()),
        new NotCondition<TaxReturnDiagnosticContext>(new IsPending())
        );
    }
  }
}
