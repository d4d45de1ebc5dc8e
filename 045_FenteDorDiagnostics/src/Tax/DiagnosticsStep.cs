/*
 * Defines the identity values behind a link to one entry on one copy of a form. EntryId and FormId
 * each pair a name with a copy number and compare names without regard to case. EntryLink bundles
 * a module name with one of each, and its factory CreateEntryLink returns null instead of a link
 * when the form id equals FormId.Empty. A link shows its form and entry only through the IFormId
 * and IEntryId interfaces, whose setters stay open to callers.
 */
using System;
using Core = FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax {

    [Serializable]
    public struct EntryId : IEntryId {
        /// <summary>
        /// _ref takes part in == but not in GetHashCode, so ids that differ only in element
        /// reference hash alike and share a bucket.
        /// </summary>
        private string _ref;
        private string _name;
        private int _copy;

        public EntryId(string elementreference, string entryName, int copyNumber) {
            this._ref = elementreference;
            this._name = entryName;
            this._copy = copyNumber; 
        }

        /// <summary>
        /// Name and element reference are compared without regard to case, using the invariant
        /// culture. GetHashCode hashes the name without regard to case too, so equal ids hash alike.
        /// </summary>
        public static bool operator ==(EntryId left, EntryId right) {
            // Example: ("F1", "line1", 2) equals ("f1", "LINE1", 2) but not ("F1", "line1", 3); a
            // null field equals only another null, because a null string compares below every
            // non-null string.
            return string.Compare(left._name, right._name, true, System.Globalization.CultureInfo.InvariantCulture) == 0 &&
                   left.Copy == right.Copy && string.Compare(left._ref, right._ref, true, System.Globalization.CultureInfo.InvariantCulture) == 0;
        }

        public static bool operator !=(EntryId left, EntryId right) {
            return !(left == right);
        }

        public override bool Equals(object obj) {
            return (this == (EntryId)obj);
        }

        public override int GetHashCode() {
            // Adding Copy makes ids with the same name but different copies usually hash
            // differently; in C#'s default unchecked context the sum wraps around instead of
            // throwing.
            return (StringComparer.InvariantCultureIgnoreCase.GetHashCode(this._name) + this.Copy);
        }

        public string ElementReference {
            get { return _ref; }
        }

        public string Name {
            get {
                return this._name;
            }
            set {
                this._name = value;
            }
        }
        
        public int Copy {
            get {
                return this._copy;
            }
            set {
                this._copy = value;
            }
        }

        /// <summary>
        /// A default(EntryId) holds null strings, so it does not equal Empty, whose strings are
        /// empty.
        /// </summary>
        public static readonly EntryId Empty = new EntryId(string.Empty, string.Empty, 0);
    }
    
    /// <summary>
    /// Reference-type counterpart to EntryId: a form name and copy number, both settable after
    /// construction.
    /// </summary>
    public sealed class FormId : IFormId {
        public static bool operator !=(FormId left, FormId right) {
            return !(left == right);
        }

        /// <summary>
        /// This is a class, so a null operand equals only another null. Names are
        /// compared without regard to case.
        /// </summary>
        public static bool operator ==(FormId left, FormId right) {
            // The reference check lets two nulls, or one instance compared with itself, match
            // before any field is read.
            if (object.ReferenceEquals(left, right)) {
                return true;
            }
            if (object.ReferenceEquals(left, null) || object.ReferenceEquals(right, null)) {
                return false;
            }
            return string.Compare(left._formName, right._formName, true, System.Globalization.CultureInfo.InvariantCulture) == 0 &&
                   left.Copy == right.Copy;
        }

        public FormId(string formName, int copyNumber) {
            this._formName = formName;
            this._copyNumber = copyNumber;
        }

        private string _formName;
        private int _copyNumber;

        /// <summary>
        /// CreateEntryLink compares against this value, so a form with an empty name and copy 0
        /// counts as no form.
        /// </summary>
        public static readonly FormId Empty = new FormId(string.Empty, 0);

        public string Name {
            get {
                return this._formName;
            }
            set {
                this._formName = value;
            }
        }
        
        public int Copy {
            get {
                return this._copyNumber;
            }
            set {
                this._copyNumber = value;
            }
        }

        public override bool Equals(object obj) {
            return (this == (FormId)obj);
        }

        public override int GetHashCode() {
            // Hashes the same way as EntryId: the name without regard to case plus the copy, which
            // agrees with ==.
            return (StringComparer.InvariantCultureIgnoreCase.GetHashCode(this._formName) + this.Copy);
        }
    }

    /// <summary>
    /// CheckEstimatedEntries and the restricted, estimated and overridden entry messages read the
    /// form and entry names and copies through this interface.
    /// </summary>
    public interface IEntryLink : Core.IDiagnosticLink {
        IFormId Form { get; }
        IEntryId Entry { get; }
    }
    
    public interface IFormId {
        string Name { get; set; }
        int Copy { get; set; }
    }

    public interface IEntryId {
        string Name { get; set; }
        int Copy { get; set; }
    }

    [Serializable]
    public class EntryLink: IEntryLink {

        /// <summary>
        /// Example: a form of ("", 0) returns null, while ("", 1) yields a link. The object
        /// initializer can set the private fields because it runs inside the class.
        /// </summary>
        public static EntryLink CreateEntryLink(string moduleName, FormId formId, EntryId entryId) {
            if (formId == FormId.Empty) {
                return null;
            }
            return new EntryLink() {
                _moduleName = moduleName,
                _formId = formId,
                _entryId = entryId
            };
        }

        [Obsolete]
        public bool IsRestricted {
            get {
                return this._isRestricted;
            }
            set {
                this._isRestricted = value;
            }
        }
        
        public EntryLink() {
            this._isRestricted = false;
        }
        
        private bool _isRestricted;

        /// <summary>
        /// These initializers give a link made with the public constructor an empty module name and
        /// the Empty ids instead of nulls.
        /// </summary>
        private string _moduleName = string.Empty;
        private FormId _formId = FormId.Empty;
        private EntryId _entryId = EntryId.Empty;

        public string ModuleName {
            get { return _moduleName; }
        }

        public IFormId Form {
            get { return _formId; }
        }

        /// <summary>
        /// EntryId is a struct, so this returns a boxed copy, and setting Name or Copy through it
        /// leaves the link unchanged. Setting them through Form changes the FormId instance the
        /// link holds.
        /// </summary>
        public IEntryId Entry {
            get { return _entryId; }
        }
    }
}
