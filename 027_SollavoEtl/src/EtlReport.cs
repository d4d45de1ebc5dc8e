/*
 * View over a list of report items. The list passed in is stored without copying, so items added
 * to it later also appear in Items.
 */
namespace Sollavo.Etl
{
    using System.Collections.Generic;
    using Sollavo.Core;

    /// <summary>
    /// All facts and events that occurred during a session.
    /// </summary>
    public class EtlReport : IEtlReport
    {
        private readonly IList<ReportItem> _items;

        public EtlReport( IList<ReportItem> items )
        {
            _items = items;
        }

        public IEnumerable<ReportItem> Items { get { return _items; } }

        public static EtlReport Parse<T>( T input, IConverter<T, EtlReport> converter )
        {
            return converter.Convert( input );
        }
    }
}
