/*
 * Source side of a session: lists the slots used to qualify targets and returns values for a
 * binding pool.
 */
using System.Collections.Generic;

namespace Sollavo.Etl
{
    public interface ISourceConnector
    {
        IEnumerable<DataSlot> GetIdentifiersForTargetQualification();

        IDataElementSet GetValues(IBindingPool pool);
    }
}
