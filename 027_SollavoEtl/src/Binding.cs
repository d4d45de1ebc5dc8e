using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl
{
    /// <summary>
    /// Represents a binding of one address to another.
    /// </summary>
    /// <remarks>
    /// The binding prescribes to an ETL Session how to move data from one location (source) to another (destination).
    /// 
    /// Once bound, transformations and scripts may choose to discard the binding slot or work with it.
    /// 
    /// Bindings should only contain non-iterative aspects of a slot (since they should be bound for all iterations).
    /// 
    /// </remarks>
    [System.Diagnostics.DebuggerDisplay( "Binding(From:{Source} To:{Destination}" )]
    public class Binding
    {
        private readonly DataSlot _destination;
        private readonly DataSlot _source;
        /// <summary>
        /// May be null when the binding takes every value.
        /// </summary>
        private readonly IChoice _acceptValue;
        private readonly ITransform[] _transforms;

        public Binding(
            DataSlot source,
            DataSlot destination,
            IChoice acceptValue = null,
            IEnumerable<ITransform> transforms = null )
        {
            this._source = source;
            this._destination = destination;
            this._acceptValue = acceptValue;
            // A null transform list becomes an empty array, so Transforms is never null.
            this._transforms = transforms != null ? transforms.ToArray() : new ITransform[0];
        }

        public DataSlot Source
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this._source; }
        }

        public DataSlot Destination
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this._destination; }
        }

        public IChoice AcceptValue
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this._acceptValue; }
        }

        public ITransform[] Transforms
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this._transforms; }
        }
    }
}
