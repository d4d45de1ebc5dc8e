/*
 * Immutable name and text pair attached to an ETL error as one piece of detail. Both values are
 * set once by the constructor.
 */
using System.Diagnostics.CodeAnalysis;

namespace Sollavo.Etl
{
    public class EtlErrorDetail : IEtlErrorDetail
    {
        [SuppressMessage( "Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Binding" )]
        public EtlErrorDetail( string name, string text )
        {
            this.Name = name;
            this.Text = text;
        }

        public string Name { get; private set; }
        public string Text { get; private set; }
    }
}
