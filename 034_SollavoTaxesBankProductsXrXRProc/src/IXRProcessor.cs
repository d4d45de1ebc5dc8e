/*
 * COM-visible entry point that takes a config path, the form adaptor and a flag for loading the
 * alternate key, and returns success.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.BankProducts.Xr.XRProcessor
{
    [ComVisible(true)]
    [Guid("628F5B10-4993-4243-BAA9-E3DBADD4FB1E")]
    public interface IXRProcessor
    {
        bool Process(string configPath, IReturnBinderAdaptor binderAdaptor, bool loadAltKey);
    }
}
