/*
 * COM-visible entry point through which native code obtains an ICipher via its single GetCipher
 * method.
 */
using System;

namespace FenteDor.Core.LorviLin
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("D246E29B-256F-4c49-975A-AA75F0363A74")]
    public interface ICoreServicesFactory
    {   
        ICipher GetCipher();
    }
}
