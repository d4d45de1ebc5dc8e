#region Using...

using System;

#endregion

namespace FenteDor.Forms.Core
{
    /// <summary>
    /// Use to indicate a static constructor that needs to be called for initializing a full trust assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public sealed class AssemblyInitializationAttribute : Attribute
    {
        /// <summary>
        /// The type whose static constructor runs when the assembly is initialized. Only one such
        /// attribute is allowed per assembly.
        /// </summary>
        private Type _type;

        public AssemblyInitializationAttribute(Type type)
        {
            _type = type;
        }

        public Type Type { get { return _type; } }
    }
}
