/*
 * A COM-visible string exchange with a source connector: read pool data out, write binder data in.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Etl.LorviLin.Interop
{
    [Guid("643D8134-DFC9-4D68-87C4-B572D7AA5A6C")]
    [ComVisible(true)]
    public interface ISourceConnectorAdaptor
    {
        string GetPoolData();
        void SetBinderData(string data);
    }
}
