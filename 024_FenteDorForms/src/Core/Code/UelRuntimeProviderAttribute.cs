/*
 * Assembly-level attribute that may be applied many times, each instance recording a Type and an
 * integer scope passed to the constructor and exposed through read-only properties.
 */
using System;

namespace FenteDor.Forms.Core.Code
{
    [AttributeUsage( AttributeTargets.Assembly, AllowMultiple = true )]
    public sealed class UelRuntimeProviderAttribute : Attribute
    {
        private Type _type;
        private int _scope;

        public UelRuntimeProviderAttribute( Type type, int scope )
        {
            _type = type;
            _scope = scope;
        }

        public Type Type
        {
            get
            {
                return _type;
            }
        }

        public int Scope
        {
            get
            {
                return _scope;
            }
        }
    }
}
