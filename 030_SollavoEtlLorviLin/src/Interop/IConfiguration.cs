/*
 * A COM-visible configuration with a settable name and config file, plus a read-only options
 * adaptor.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Etl.LorviLin.Interop
{
    [Guid("1B57B608-14E0-48FF-9CDE-A1572978A5AD")]
    [ComVisible(true)]
    public interface IConfiguration
    {
        string Name { get; set; }
        string ConfigFile { get; set; }
        IOptionsAdaptor Options { get; }
    }
}
