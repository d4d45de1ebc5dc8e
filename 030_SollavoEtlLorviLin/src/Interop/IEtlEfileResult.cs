using System;
using System.Runtime.InteropServices;

namespace Sollavo.Etl.LorviLin.Interop
{
    [Guid("746C8335-37DE-447F-B246-160679C40E23")]
    [ComVisible(true)]
    public interface IEtlEfileResult
    {
        /// <summary>
        /// Generated e-file content; check EntryErrors before submitting it.
        /// </summary>
        string EfileData { get; }
        string SchemaVersion { get; }
        /// <summary>
        /// Errors tied to form entries that came up while producing the e-file.
        /// </summary>
        ILorviLinEtlErrorCollection EntryErrors { get; }
        string EngineVersion { get; }
        string SubmissionType { get; }
        /// <summary>
        /// This is only available for single entry forms: e.g. 1040NR.
        /// Consider this experimental.
        /// </summary>
        string DecoratedEfileData { get; }
        /// <summary>
        /// Exposed as a string, so COM clients receive it without any date conversion.
        /// </summary>
        string ReturnTimestamp { get; }
    }
}
