using System;
using System.Runtime.InteropServices;


namespace Sollavo.Taxes.ElectronicFiling
{
    /// <summary>The electronic filing container object.
    /// This object is used to move efiles through the system.</summary>
    [ComVisible(true)]
	[Guid("2DFCC848-056B-3071-B529-DD8032B83EC4")]
	public interface IEfile
    {
        /// <summary>
        /// A read-only view; the members are filled in by the implementing class.
        /// </summary>
        Guid Id { get; }
        string Tin { get; }
        string Package { get; }
        string AgencyId { get; }
        string StateId { get; }
        EFileAgencyTarget AgencyTarget { get; }
        string ExtensionType { get; }
        string ReturnKind { get; }
        /// <summary>
        /// The raw submission payload carried with the efile.
        /// </summary>
        byte[] Data { get; }
        DateTime Created { get; }
        string SubmissionId { get; }
        string IRSSubmissionId { get; }
    }
}
