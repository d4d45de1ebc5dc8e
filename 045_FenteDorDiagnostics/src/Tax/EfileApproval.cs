using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Tax
{
    /// Represents electronic approval status of this transmission 
    [ComVisible(true), Guid("5883AA1A-B6E2-43A0-97F2-7EA28D50D484")]
    public enum EfileApproval
    {
        /// <summary> State e-file is approved.</summary>
        Approved = 0,

        /// <summary>State e-file is not approved.</summary>
        NotApproved = 1,

        /// <summary>State e-file is not eligible.</summary>
        NotEligible = 2
    }
}
