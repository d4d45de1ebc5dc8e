using System;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Tax
{
    /// <summary>
    /// Specifies what type of return, primary or state.
    /// </summary>
    [
        ComVisible(true),
        Guid("2bd6d371-2129-467c-b8e9-59b53b0c7f4a")
    ]
    public enum StateResidency
    {
        /// <summary>
        /// The return has no state residency.
        /// </summary>
        None = 0,

        /// <summary>
        /// The residency not applicable.
        /// </summary>
        NotApplicable,

        /// <summary>
        /// The return is at the federal level.
        /// </summary>
        Primary,

        /// <summary>
        /// The return is a resident.
        /// </summary>
        Resident,

        /// <summary>
        /// The return is non-resident.
        /// </summary>
        NonResident,

        /// <summary>
        /// The return is part year resident.
        /// </summary>
        PartYear,
    }
}
