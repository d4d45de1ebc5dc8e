using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Core
{
    /// Used to identify message type.
    [ComVisible(true), Guid("09cfd14d-5562-4336-9d62-ba256a7c4860")]
    public enum MessageType
    {
        /// <summary>(Legacy) Indicates that there is no message.</summary>
        None = 0,

        /// <summary>
        /// Indicates an informational diagnostic message. These messages provide significant prompts to the user. 
        /// For example, when the ‘TIN changed’ exclusion is triggered, the message, ‘Is the TIN and Name different from last year? If TIN is in error, use the TIN Override function on the Cover form’; is displayed.
        /// </summary>
        Notification = 1,
        /// <summary>Indicates that an entry was overridden and the override code assigned to this entry.</summary>
        OverriddenEntry = 2,
        /// <summary>
        /// Indicates that diagnostic entries exist for a particular row. If warnings are active, these diagnostics will be errors.
        /// </summary>
        EstimatedEntry = 3,
        /// <summary>Indicates that a warning has been triggered with this entry.</summary>
        Warning = 4,
        /// <summary>Indicates that an error exists which needs to be resolved.</summary>
        Error = 5,
        /// <summary>
        /// Indicates that a premier diagnostic message must be displayed.  These messages are also referred to as ‘SSN Info’.  
        /// These messages are requested by the IRS to insist that the entered SSN follows a specific format (for example, has a ‘-’ in it) before the return can be Accepted. 
        /// A return with these message cannot by electronically filed. 
        /// Each SSN Info message that is triggered must be displayed up to 100 times per session, after which no additional messages will be displayed. 
        /// </summary>
        SSNInformation = 6,
        /// <summary>
        /// Indicates that a premier diagnostic exists that must be generated. 
        /// These messages currently are requested by the IRS to warn about missing data in 8879. 
        /// If a message of this type is displayed to the user, other bank product attachment validations will not occur until these diagnostics are satisfied.
        /// These diagnostics will only be displayed for calendar years 2014 and later.  For calendar year 2013 and prior, these diagnostics will still be listed on the Diagnostics form, however they will have a Message Type of ‘Error’.
        /// </summary>
        SSNWarning = 7,
        /// <summary>Indicates that an entry is restricted for print purposes.</summary>
        Restricted = 8,
        /// <summary>
        /// Indicates that diagnostic entries exist for a particular row. If warnings are active, these diagnostics will be Estimated.
        /// </summary>
        EstimatedEntryError = 9,
    }
}
