/*
 * COM-visible request contract: a settable test flag plus read-only XML text and raw byte data.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.eSignature.Model
{
    [ComVisible(true)]
    [Guid("08DF1390-67BA-4BCD-BC36-7ECB88BDD9C2")]
    public interface IESignatureRequest
    {
        Boolean IsTest { get; set; }
        String Xml { get; }
        Byte[] Data { get; }
    }
}
