using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.ElectronicFiling;

namespace FenteDor.Diagnostics.Tax
{
    /// <summary>
    /// Specifies that all Tax Return objects shall implement at different
    /// inheritance levels.
    /// </summary>
    [
        ComVisible(true),
        Guid("fa7e9cf6-900a-49f7-9109-26550aca918b")
    ]
    public interface ITaxReturnAdaptor
    {
        /// <summary>
        /// Gets the name of the package as a string.
        /// </summary>
        string PackageName { get; }

        /// <summary>
        /// Gets the four character base-36 e-file agency id, or empty when
        /// not specified.
        /// </summary>
        string AgencyId { get; }

        /// <summary>
        /// Gets the agency return kind portion of the return kind or
        /// empty string when not specified.
        /// </summary>
        string AgencyReturnKind { get; }

        /// <summary>
        /// The agency may choose to provide a better title than the agency
        /// kinds return name for referencing the return.
        /// </summary>
        string AgencyTitle { get; }

        /// <summary>
        /// Gets whether a resident, non-resident, or primary return.
        /// </summary>
        StateResidency Residency { get; }

        /// <summary>
        /// Is the agency return kind enabled in this tax module?
        /// </summary>
        bool IsAgencyReturnKindEnabled { get; }

        /// <summary>
        /// Gets if the return is an e-file.
        /// </summary>
        bool IsEFileMade { get; }

        /// <summary>
        /// Gets True if the return is an extension, False otherwise.
        /// </summary>
        bool IsExtension { get; }

        /// <summary>
        /// Gets True if the return is paper.
        /// </summary>
        bool IsPaper { get; }

        /// <summary>
        /// Gets True if the return has been accepted.
        /// </summary>
        bool IsAccepted { get; }

        /// <summary>
        /// Gets True if the return is pending acceptance/rejection.
        /// </summary>
        bool IsPending { get; }

        /// <summary>
        /// Gets True if the binder contains a federal form 8453 making
        /// the binder MeF eligible.
        /// </summary>
        bool IsMefEligible { get; }

        /// <summary>
        /// Gets True when as a federal-state copy, the filing into the preferred
        /// hierarchy, which for Lacerte is FedStPbFs ... and for ProSystemsWNT is
        /// FPbFsSt.
        /// </summary>
        bool IsFedStatePreferred { get; }

        /// <summary>
        /// Gets reference to the return's binary attachment collection.
        /// </summary>
        IBinaryAttachmentCollection BinaryAttachments { get; }

        /// <summary>
        /// Gets whether the return is an amended return.
        /// </summary>
        bool IsAmended { get; }
    }
}
