/*
 * COM-visible contract whose Process method turns a signature request into a response object.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.eSignature.Processor
{
    [ComVisible(true)]
    [Guid("D61160B2-14FB-49FF-997F-8F64CAFC03A6")]
    public interface IESignatureProcessor
    {
        Model.IESignatureReqResponse Process(Model.IESignatureRequest request);
    }
}
