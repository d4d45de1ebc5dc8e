using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;

namespace Sollavo.Etl
{
    /// <summary>
    ///  Represents an engine capable of initiating an ETL (Extraction Transformation and Load) session.
    /// </summary>
    public static class IEtlEngineExtensions
    {
        public static IEnumerable<IEtlTarget> GetPossibleTargets( this IEtlEngine engine, IDataElementSet data )
        {
            // The result is lazy; CanSerializeData runs again on each enumeration and sees targets
            // registered up to that point.
            return engine.RegisteredTargets.Where( ( target ) => target.CanSerializeData( data ) );
        }
    }
}
