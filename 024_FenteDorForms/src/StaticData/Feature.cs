/*
 * Holds a feature's name, scope and value, mapped to XML attributes for XmlSerializer. It also
 * exposes a shared comparer that treats two features as equal when scope and value match, whatever
 * their names.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;

namespace FenteDor.Forms.StaticData
{
    /// <summary>
    /// Describes a feature registered with the provided scope and value.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Feature(Name:{Name} Scope:{Scope} Value:{Value})")]
    public sealed class Feature
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. The fields stay null and 0 until
        /// the attribute setters run.
        /// </summary>
        public Feature()
        {
        }

        public Feature(string name, int scope, int value)
        {
            this._name = name;
            this._scope = scope;
            this._value = value;
        }

        #region Public Members

        [XmlIgnore]
        public static IEqualityComparer<Feature> Comparer
        {
            get { return _defaultComparer; }
        }

        #endregion

        #region Properties
        [XmlAttribute("name")]
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        [XmlAttribute("scope")]
        public int Scope
        {
            get { return this._scope; }
            set { this._scope = value; }
        }

        [XmlAttribute("value")]
        public int Value
        {
            get { return this._value; }
            set { this._value = value; }
        }
        #endregion

        #region Overrides
        public override string ToString()
        {
            // For example, name "A", scope 2 and value 5 give "A,2,5".
            return String.Format("{0},{1},{2}", this.Name, this.Scope, this.Value);
        }
        #endregion

        #region Private Members
        private string _name;
        private int _scope;
        private int _value;

        private static IEqualityComparer<Feature> _defaultComparer
            = new Feature.FeatureComparer();

        private class FeatureComparer : IEqualityComparer<Feature>
        {
            #region IEqualityComparer<Feature> Members

            /// <summary>
            /// Name is ignored, so differently named features with the same scope and value compare
            /// equal.
            /// </summary>
            bool IEqualityComparer<Feature>.Equals(Feature x, Feature y)
            {
                if (x.Scope != y.Scope)
                    return false;

                return x.Value == y.Value;
            }

            int IEqualityComparer<Feature>.GetHashCode(Feature obj)
            {
                // Sum of scope and value, in the default unchecked context. (2,5) and (3,4) both
                // hash to 7 and are then told apart by Equals.
                return obj.Scope + obj.Value;
            }
            #endregion
        }

        #endregion
    }
}
