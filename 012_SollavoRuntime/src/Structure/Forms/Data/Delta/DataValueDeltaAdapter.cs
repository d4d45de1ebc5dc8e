/*
 * Adapts a string-keyed identifiable value delta to the INamedValue shape, with the name taken
 * from the delta's id.
 */
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data;
using Sollavo.Runtime.Structure.Forms.Data.Standard;
using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.Structure.Forms.Data.Delta
{
    using Sollavo.Core;
    using Sollavo.Runtime.Structure.Forms.Common;
    using Sollavo.Runtime.Structure.Forms.Masters;
    using Sollavo.Core.Collections;
    using Sollavo.Core.Metadata;
    using Sollavo.Core.UniformId.Implementation;
    using Sollavo.Runtime.Calculation.Values;
    using Sollavo.Core.Values;

	public class DataValueDeltaAdapter<TValue> :
        IdentifiableValueDeltaAdapter<string, TValue>,
        INamedValue<TValue>
    {
        /// <summary>
        /// All behavior comes from the base adapter around the inner delta.
        /// </summary>
        public DataValueDeltaAdapter(IIdentifiableValueDelta<string, TValue> inner)
            : base(inner)
        {
        }

        public string Name
        {
            // Name is only an alias for the inherited Id; there is no separate name state to keep
            // in sync.
            get { return Id; }
        }
    }
}
