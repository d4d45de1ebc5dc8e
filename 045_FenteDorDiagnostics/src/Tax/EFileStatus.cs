using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Tax
{
    /// Represents electronic filing status of the tax return.
    [ComVisible(true), Guid("8a9dc4f2-3f96-4180-81c9-87ab559b8aa6")]
    public enum EFileStatus
    {
        /// <summary>Status is unknown.</summary>
        None = 0,

        /// <summary>
        /// Tax return data is sent to the e-file server for tax return
        /// submission for e-filing.
        /// </summary>
        Created = 1,

        /// <summary>
        /// Electronic submission has been accepted and no additional
        /// action is required.
        /// </summary>
        Accepted = 2,

        /// <summary>
        /// Electronic submission has been rejected with errors and needs
        /// to be corrected.
        /// </summary>
        Rejected = 3,

        /// <summary>Electronic submission is in process of being filed.</summary>
        Pending = 4,

        /// <summary>An extension has been accepted by the IRS.</summary>
        ExtensionAccepted = 5,

        /// <summary>
        /// An extension was rejected by the IRS and needs to be corrected.
        /// </summary>
        ExtensionRejected = 6,

        /// <summary>An extension is in process of being filed with IRS.</summary>
        ExtensionPending = 7
    }
}
