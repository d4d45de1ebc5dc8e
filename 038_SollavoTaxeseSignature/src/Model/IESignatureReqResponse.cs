/*
 * COM-visible interface with a fixed ID exposing a single read-only response string.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.eSignature.Model
{
    [ComVisible(true)]
    [Guid("6714651B-B703-472B-A78F-245C3837CB2E")]
    public interface IESignatureReqResponse
    {
        string Response { get; }
    }
}
