using System.Runtime.InteropServices;

namespace FenteDor.LorviLin.Reports
{
    /// <summary>
    /// What the desktop program calls to select and run a report.
    /// </summary>
    [ComVisible(true), Guid("6F1D2C84-93B5-4E3A-A7C2-5D08E1B94F26")]
    public interface IReportInterface
    {
        bool SelectReport(string package, string reportType, string TIN,
            string userName, bool trainingUser, bool autoPrint);
    }
}
