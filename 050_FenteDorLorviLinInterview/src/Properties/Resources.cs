namespace FenteDor.LorviLin.Interview.Properties
{
    /// <summary>
    /// The help pages the dependents and filing status screens open: the tax agency's interactive
    /// assistants.
    /// </summary>
    internal static class Resources
    {
        internal const string IrsDependentAssistant = "https://www.irs.gov/help/ita/whom-may-i-claim-as-a-dependent";
        internal const string IrsFilingStatusAssistant = "https://www.irs.gov/help/ita/what-is-my-filing-status";
    }
}
