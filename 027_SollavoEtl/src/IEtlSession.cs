/*
 * Session contract that holds the connector, the engine and the extension cache, and collects
 * errors and report items in mutable lists.
 */
using Sollavo.Etl.EtlExtension;
using System.Collections.Generic;

namespace Sollavo.Etl
{
    public interface IEtlSession : IEtlSessionExt
    {
        ISourceConnector Connector { get; }

        IList<IEtlError> Errors { get; }

        IEtlEngine Engine { get; }

        IList<ReportItem> ReportItems { get; }

        void Add(ReportItem item);
    }
}
