namespace Sollavo.Runtime.Structure.Forms.Common
{
    using System.Collections.Generic;
    using Sollavo.Runtime.Values;

    /// <summary>
    /// A variable set held on the formset or the form.
    /// </summary>
    public interface IVariableSet
    {
        /// <summary>
        /// The number of variables in this set.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// The names of variables which have been defined into this set.
        /// </summary>
        IEnumerable<string> Names { get; }

        /// <summary>
        /// Retrieves a variable by name; throws a fault if the variable does not exist.
        /// </summary>
        /// <param name="name">The name.</param>
        RuntimeValue GetVariable(string name);
        
        /// <summary>
        /// Sets the variable.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        void SetVariable(string name, RuntimeValue value);
    }
}
