using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Tax
{
    /// Represents server codes dictating server availability.
    [ComVisible(true), Guid("6f8e5561-66ef-4d65-bef9-621de9896906")]
    public enum BinderStatus
    {
        /// <summary>Only tax return is available.</summary>
        None = 0,

        /// <summary>This determines patch server connectivity.</summary>
        Unregistered = 1,

        /// <summary>An error has occurred with Last Status.</summary>
        Error = 2,

        /// <summary>The IRS Paper check box for this tax return is checked.</summary>
        Paper = 3,

        /// <summary>
        /// The EIN belongs to an Electronic Filing Identification Number (EFIN)
        /// that is not authorized to e-file.
        /// </summary>
        EFile = 4,

        /// <summary>
        /// EFIN is not authorized and authorization periods do not fall
        /// into the tax return signature date
        /// </summary>
        NotAuthorised = 5,

        /// <summary>The binder may not be e-filed: a test EFIN, or an e-file that is not authorized.</summary>
        EFileReject = 6,
    }
}
