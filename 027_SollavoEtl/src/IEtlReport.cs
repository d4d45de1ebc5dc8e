/*
 * Read-only view of a report as a sequence of ReportItem entries.
 */
using System.Collections.Generic;

namespace Sollavo.Etl
{
    public interface IEtlReport
    {
        IEnumerable<ReportItem> Items { get; }
    }
}
