/*
 * Defines the COM-visible engine factory: an IConfiguration from CreateConfiguration is passed to
 * CreateEngine to get an engine adaptor, and the factory also inherits Core.IClearable.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Etl.LorviLin.Interop;


namespace Sollavo.Etl.LorviLin
{
    [Guid("82f64a08-3dc5-46b8-b169-9436e9d63aec")]
    [ComVisible(true)]
    public interface IEtlEngineFactory : Core.IClearable
    {
        IEngineAdaptor CreateEngine(IConfiguration configuration);
        IConfiguration CreateConfiguration();
        [Obsolete("You should not use this, log directly to your local logger.")]
        void LogInfo(string message);
        [Obsolete("You should not use this, log directly to your local logger.")]
        void LogTrace(string message);
        string EngineVersion { get; }
    }
}
