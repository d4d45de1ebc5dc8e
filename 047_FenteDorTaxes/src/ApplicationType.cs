/*
 * Enumerates desktop and online application kinds; None is the default zero value.
 */
namespace FenteDor.Taxes
{
    public enum ApplicationType
    {
        None,
        EstimatorDesktop,
        InterviewPLUSDesktop,
        InterviewPLUSOnline,
        LorviLinDesktop,
        LorviLinOnline,
        ElectronicFilingCenter
    }
}
