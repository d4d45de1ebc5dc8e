/*
 * COM-visible factory whose Create method hands out an IESignatureProcessor instance.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.eSignature.Processor
{
    [ComVisible(true)]
    [Guid("55F4AE05-3DD2-4D47-AE0B-7E7DCE74C273")]
    public interface IESignatureProcessorFactory
    {
        IESignatureProcessor Create();
    }
}
