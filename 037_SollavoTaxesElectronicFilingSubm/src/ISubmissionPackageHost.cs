/*
 * Extends the package contract with the wrapped package itself, so callers can reach the
 * implementation behind a host.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Xsl;

namespace Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core
{
    [ComVisible(true)]
    [Guid("047C2E3C-0632-4BBC-A1A1-0987A4F814FD")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISubmissionPackageHost : ISubmissionPackage
    {
        ISubmissionPackage SubmissionPackage { get; }
    }
}
