/*
 * Class-level attribute, repeatable but not inherited by subclasses, that stores a name given to
 * its constructor and returns it read-only.
 */
using System;

namespace FenteDor.Forms.Core.DataValidation
{
    [AttributeUsage( AttributeTargets.Class, Inherited = false, AllowMultiple = true )]
    public sealed class DataValidatorAttribute : Attribute
    {
        private string _name;

        public DataValidatorAttribute( string name )
        {
            _name = name;
        }

        public string Name{ get{ return _name;}}
    }
}
