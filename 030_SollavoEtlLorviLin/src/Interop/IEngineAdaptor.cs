using System;
using System.Runtime.InteropServices;

namespace Sollavo.Etl.LorviLin.Interop
{
    [Guid("FBEA82AC-02FC-4808-94A3-C4CEAB7043E1")]
    [ComVisible(true)]
    public interface IEngineAdaptor
    {
        /// <summary>
        /// The module name and efile kind chosen here should match those later passed to
        /// CreateEfile.
        /// </summary>
        ISourceConnectorAdaptor CreateSourceConnectorAdaptor(string moduleName, string efileKind);
        /// <summary>
        /// COM entry point that builds the e-file from data supplied through the adaptor.
        /// </summary>
        IEtlEfileResult CreateEfile(string module, string efileKind, ISourceConnectorAdaptor adaptor);
        IXPathElementMapper CreateXPathMapper();

        #region For .NET only

        /// <summary>
        /// Hidden from COM because Sollavo.Etl.ISourceConnector is not COM visible, so only .NET
        /// callers can use this overload.
        /// </summary>
        [ComVisible(false)]
        IEtlEfileResult CreateEfile(string module, string efileKind, Sollavo.Etl.ISourceConnector sourceConnector);

        #endregion

        /// <summary>
        /// Unlike the factory's logging methods, this one is not marked obsolete.
        /// </summary>
        void LogInfo(string message);
    }
}
