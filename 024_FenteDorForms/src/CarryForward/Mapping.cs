/*
 * Describes one carry-forward rule read from a MappingTable XML "map" element: which prior-year
 * package, module, form, entry and entry copy it applies to, and which module, form, entry and
 * optional parent form the value is written to. MappingTable keys its lookup on the From* values,
 * and the pipeline step builds the new entry from the To* values. The FromMatches predicates
 * compare names case-insensitively. Every string property is serialized as an XML attribute.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using FenteDor.Forms.Serialization;

namespace FenteDor.Forms.CarryForward
{
    /// <summary>
    /// Each property below is written and read as an XML attribute because XmlSerializer handles
    /// this type as an item of MappingTable.Mappings.
    /// </summary>
    [Serializable]
    public class Mapping
    {
        /// <summary>
        /// Backs FromEntryCopy; that number is the last segment of the MappingTable lookup key, so
        /// it must equal the prior entry's EntryCopy for the rule to be found.
        /// </summary>
        private int _fromEntryInstance;

        private int _toEntryInstance;

        private bool _requiresCustomProcessing;

        /// <summary>
        /// String fields start as empty strings, so an attribute missing from the XML reads back as
        /// "" rather than null, which keeps HasParentSpecified false and the key segments empty.
        /// </summary>
        private string _fromPackageName = string.Empty;

        private string _fromModuleName = string.Empty;

        private string _fromFormName = string.Empty;

        private string _fromEntryName = string.Empty;

        private string _toPackageName = string.Empty;

        private string _toModuleName = string.Empty;

        private string _toFormName = string.Empty;

        private string _toEntryName = string.Empty;

        /// <summary>
        /// With _toParentFormName, this names the parent form that is created (as copy 1) when the
        /// destination form is missing and differs from the source form.
        /// </summary>
        private string _toParentModuleName = string.Empty;

        private string _toParentFormName = string.Empty;

        private string _description = string.Empty;

        private string _misc = string.Empty;

        [System.Xml.Serialization.XmlAttribute()]
        public string FromPackageName
        {
            get { return this._fromPackageName; }
            set { this._fromPackageName = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string FromModuleName
        {
            get { return this._fromModuleName; }
            set { this._fromModuleName = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string FromFormName
        {
            get { return this._fromFormName; }
            set { this._fromFormName = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string FromEntryName
        {
            get { return this._fromEntryName; }
            set { this._fromEntryName = value; }
        }

        /// <summary>
        /// Part of the lookup key: a map with FromEntryCopy 2 applies only to prior entries whose
        /// EntryCopy is 2.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public int FromEntryCopy
        {
            get { return this._fromEntryInstance; }
            set { this._fromEntryInstance = value; }
        }

        /// <summary>
        /// Checked by neither FromMatches overload nor the lookup key, which take their package
        /// name from the From side only.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string ToPackageName
        {
            get { return this._toPackageName; }
            set { this._toPackageName = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string ToModuleName
        {
            get { return this._toModuleName; }
            set { this._toModuleName = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string ToFormName
        {
            get { return this._toFormName; }
            set { this._toFormName = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string ToEntryName
        {
            get { return this._toEntryName; }
            set { this._toEntryName = value; }
        }

        /// <summary>
        /// The pipeline step shown builds the new entry with the source EntryCopy, and does not
        /// read this value.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public int ToEntryCopy
        {
            get { return this._toEntryInstance; }
            set { this._toEntryInstance = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string ToParentModuleName
        {
            get { return this._toParentModuleName; }
            set { this._toParentModuleName = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string ToParentFormName
        {
            get { return this._toParentFormName; }
            set { this._toParentFormName = value; }
        }

        /// <summary>
        /// When true, the step calls CustomProcessEntry first; its base version sets processEntry
        /// to false, so the entry is skipped unless a subclass overrides it.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public bool RequiresCustomProcessing
        {
            get { return this._requiresCustomProcessing; }
            set { this._requiresCustomProcessing = value; }
        }

        /// <summary>
        /// Description and Misc are carried through XML serialization, and nothing in the matching
        /// logic reads them.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string Description
        {
            get { return this._description; }
            set { this._description = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Misc
        {
            get { return this._misc; }
            set { this._misc = value; }
        }

        /// <summary>
        /// Gets some value indicating whether a parent is specified
        /// for this mapping.  Use this property to determine whether or not
        /// the ToParentModuleName and the ToParentFormName properties are 
        /// valid.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasParentSpecified
        {
            // Both parent names must be non-empty; if only one is set this returns false, and a
            // missing destination form that differs from its source is added as a root form.
            get { return (!String.IsNullOrEmpty(this.ToParentModuleName) && !String.IsNullOrEmpty(this.ToParentFormName)); }
        }

        /// <summary>
        /// Predicate indicating whether the specified package, module, and form match this form
        /// entry.
        /// </summary>
        /// <param name="packageName">Name of Package to match</param>
        /// <param name="moduleName">Name of Module to match</param>
        /// <param name="formName">Name of Form to match</param>
        public bool FromMatches(string packageName, string moduleName, string formName)
        {
            // Ordinal case-insensitive: "Pkg" matches "PKG". String.Compare treats two nulls as
            // equal, and null against "" as unequal. Neither the entry name nor FromEntryCopy is
            // compared here.
            return (String.Compare(FromPackageName, packageName, StringComparison.OrdinalIgnoreCase) == 0 &&
                    String.Compare(FromModuleName, moduleName, StringComparison.OrdinalIgnoreCase) == 0 &&
                    String.Compare(FromFormName, formName, StringComparison.OrdinalIgnoreCase) == 0);
        }

        /// <summary>
        /// Predicate indicating whether the specified package, module, form, and entry match this form
        /// entry.
        /// </summary>
        /// <param name="packageName">Name of Package to match</param>
        /// <param name="moduleName">Name of Module to match</param>
        /// <param name="formName">Name of Form to match</param>
        /// <param name="entryName">Name of entry to match</param>
        public bool FromMatches(string packageName, string moduleName, string formName, string entryName)
        {
            // Adds the entry name to the three-part match. FromEntryCopy is still not compared, so
            // this can accept a map that the keyed lookup in MappingTable would not select.
            return (String.Compare(FromPackageName, packageName, StringComparison.OrdinalIgnoreCase) == 0 &&
                    String.Compare(FromModuleName, moduleName, StringComparison.OrdinalIgnoreCase) == 0 &&
                    String.Compare(FromFormName, formName, StringComparison.OrdinalIgnoreCase) == 0 &&
                    String.Compare(FromEntryName, entryName, StringComparison.OrdinalIgnoreCase) == 0);
        }
    }
}
