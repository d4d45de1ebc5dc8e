/*
 * A COM-visible, read-only contract of three package-level values: an XmitClientId string, an
 * integer ProductId and a ProductVersion string.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [Guid("8e62e5bd-784e-405c-bb4d-4b70e5b2d65d"), ComVisible(true)]
    public interface IPackageParams
    {
        string XmitClientId { get;}


        int ProductId { get;}


        string ProductVersion { get; }
    }
}
