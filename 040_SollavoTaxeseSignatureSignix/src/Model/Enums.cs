using System.Runtime.InteropServices;

namespace Sollavo.Taxes.eSignature.Signix.Model
{
    /// <summary>
    /// Explicit Guid keeps the COM type identity fixed across builds; values are positional from
    /// zero, so reordering or inserting members changes what COM callers receive.
    /// </summary>
    [ComVisible(true)]
    [Guid("DCA8EBF9-03EE-45FC-9819-DE1DD3A398B5")]
    public enum MemberType
    {
        /// <summary>
        /// Taxpayer on the return.
        /// </summary>
        [ComVisible(true)]
        Taxpayer,
        /// <summary>
        /// Spouse on the return.
        /// </summary>
        [ComVisible(true)]
        Spouse,
        /// <summary>
        /// The return preparer / Submitter.
        /// </summary>
        [ComVisible(true)]
        Submitter,
        /// <summary>
        /// The Electronic Return Originator (ERO).
        /// </summary>
        [ComVisible(true)]
        Ero
    }

    /// <summary>
    /// Same rule as MemberType: the ordinal values are the COM contract, so append new members only
    /// at the end.
    /// </summary>
    [ComVisible(true)]
    [Guid("19C52191-DEEE-4167-90C7-956BC7175277")]
    public enum SignerType
    {
        /// <summary>
        /// A signer that is physically present.
        /// </summary>
        [ComVisible(true)]
        InPerson,
        /// <summary>
        /// A remote signer that is not physically present.
        /// </summary>
        [ComVisible(true)]
        Remote,
        /// <summary>
        /// Submitter and Ero share names with MemberType members but are a separate enum, so their
        /// numeric values are not interchangeable.
        /// </summary>
        [ComVisible(true)]
        Submitter,
        [ComVisible(true)]
        Ero
    }

}
