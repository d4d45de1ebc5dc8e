/*
 * Names a piggyback state filing for COM clients by two read-only string ids.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces
{
    [ComVisible(true)]
    [Guid("4d17d9c1-b56b-4a09-bc05-8e54a1881705")]
    public interface IPiggybackStateParams
    {
        string ClientEfileId { get; }
        string JurisdictionId { get; }
    }
}
