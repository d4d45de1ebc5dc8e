using System.Collections.Generic;

namespace FenteDor.Forms.Core
{
    /// <summary>
    /// Container object used to store context for pipeline operations
    /// </summary>
    /// <remarks>
    /// Because carry forward can have multiple "passes" of the data the context object serves two purposes.
    /// First, it provides a storage area to hold status information like whether to cancel processing in the middle,
    /// and as a resiliency card for interim results, and second it decouples pipeline processes from each other to
    /// permit the "jump-in, drop-out" approach to carry forward data.
    /// </remarks>
    public abstract class PipelineContext
    {
        /// <summary>
        /// Keys use the default comparer, so names are case-sensitive.
        /// </summary>
        private Dictionary<string, object> _info = new Dictionary<string, object>();
        /// <summary>
        /// False until a step sets it.
        /// </summary>
        private bool _cancel;

        ///<summary>
        ///Create a new instance
        ///</summary>
        protected PipelineContext()
        {
        }

        /// <summary>
        /// Determines whether or not to cancel processing of carry forward steps.
        /// </summary>
        /// <value>
        /// <c>true</c> if [cancel]; otherwise, <c>false</c>.
        /// </value>
        public bool Cancel
        {
            get { return this._cancel; }
            set { this._cancel = value; }
        }

        /// <summary>
        /// Manages information "in" the context. This includes interim results, return forms, and "scratch pad"
        /// variables.  This is indexed by a well known name and uses object to disassociate consumers.
        /// </summary>
        public object this[string name]
        {
            // Reading an unknown name throws KeyNotFoundException; GetItem returns a default
            // instead.
            get { return this._info[name]; }
            set { this._info[name] = value; }
        }
        
        /// <summary>
        /// Get a strongly typed variable from the context
        /// </summary>
        /// <typeparam name="T">Desired type of the object to retrieve</typeparam>
        /// <param name="name">Name of the variables to retrieve.</param>
        public T GetItem<T>(string name)
        {
            // A missing name gives default(T). A stored value of another type throws
            // InvalidCastException.
            if (this._info.ContainsKey(name))
                return (T)this._info[name];
            return default(T);
        }
    }
}
